/*
 * Startup MonoBehaviour that runs the server, install and logging checks in order behind the
 * device activity indicator, loads the XML data, and then additively loads the scene named by
 * movescene, "Title" by default. Each step is awaited before the next one begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using PririVan;
using XML;

public class ServerCheck : MonoBehaviour {
	[SerializeField]
	private LoadXml			loadxml;
	
	[SerializeField]
	private string			movescene	= "Title";
	private IEnumerator	Start () {		
		yield return StartCoroutine (ICheck ());
		// An empty movescene loads no further scene.
		if (!string.IsNullOrEmpty (movescene)) {
			SceneManager.LoadSceneAsync (movescene, LoadSceneMode.Additive);
		}
	}

	IEnumerator ICheck(){		
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		
		yield return StartCoroutine (ServerExamination.IRequestWWW ());
		Debug.Log ("サーバーとの通信チェック-----終了");
		
		yield return StartCoroutine (InstallCheck.IEexecution ());
		Debug.Log ("インストールチェック-----終了");

		yield return StartCoroutine (DataTransmission.LogToServer(false));
		Debug.Log ("DBに登録-----終了");


		yield return loadxml.Load ();
		Handheld.StopActivityIndicator();
		yield return null;
	}
}
