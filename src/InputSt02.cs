/*
 * Runs a four-digit keypad: each press lights the next confirm lamp, records the digit taken from
 * the key's object name, and briefly hides the key. After the fourth digit the sequence is
 * compared with the answer. A match lights the OK lamp and tells the manager to move on, while a
 * miss lights the NG lamp and resets the pad after half a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputSt02 : MonoBehaviour {

	public Manager02 mana;
	List<int> answer = new List<int>() {6,5,4,1};
	List<int> pushes = new List<int>();
	public List<GameObject>keys = new List<GameObject>();
	public List<GameObject>confirms = new List<GameObject>();
	public GameObject oklamp,nglamp,clearafter;
	int pushcnt;



	public void OnKey(GameObject obj){
		AudioController.Play ("inputbutton");
		// pushcnt indexes confirms. The keys go off at the fourth press, right or wrong, so it stays
		// within the lamps.
		confirms [pushcnt].SetActive (true);
		pushcnt++;
		PushedKey (obj.name);
	}
	/// <summary>
	/// The key object's name is both its digit and its index in keys.
	/// </summary>
	void PushedKey(string name){
		int key = -1;
		int.TryParse (name, out key);
		if (key >= 0) 
		{
			pushes.Add (key);
		}
		keys [key].SetActive (false);
		StartCoroutine ( KeyChange(name) );
		KeyCheck ();
	}
	/// <summary>
	/// Shows the key again 0.1 seconds later, so a press reads as a short blink.
	/// </summary>
	IEnumerator KeyChange(string name){
		yield return new WaitForSeconds (0.1f);
		int key = -1;
		int.TryParse (name, out key);
		keys [key].SetActive (true);
	}
	void KeyCheck(){
		// Checked only once four digits are in; success turns the keys off for good.
		if (pushes.Count >= 4) 
		{
			if (MyExtention.ListEqual<int> (pushes, answer)) 
			{
				AudioController.Play ("correct");
				for (int i = 0; i < keys.Count; i++) 
				{
					keys [i].GetComponent<Collider> ().enabled = false;
				}
				clearafter.SetActive (true);
				oklamp.SetActive (true);
				StartCoroutine ( OkBtn () );
			} 
			else 
			{
				AudioController.Play ("decorrect");
				for (int i = 0; i < keys.Count; i++) 
				{
					keys [i].GetComponent<Collider> ().enabled = false;
				}
				nglamp.SetActive (true);
				// pushes is cleared at once, while pushcnt and the lamps wait for NgBack; the
				// colliders stay off through that wait.
				pushes.Clear ();
				StartCoroutine ( NgBack () );
			}
		}
	}

	IEnumerator OkBtn(){
		yield return new WaitForSeconds (0.5f);
		mana.SendMessage ("InputAfter");
	}
	IEnumerator NgBack(){
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < keys.Count; i++) 
		{
			keys [i].GetComponent<Collider> ().enabled = true;
		}
		pushcnt = 0;
		for (int i = 0; i < confirms.Count; i++) 
		{
			confirms [i].SetActive (false);
		}
		nglamp.SetActive (false);
	}
}
