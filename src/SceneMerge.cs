/*
 * Singleton that loads a list of scenes additively, records the open scenes by name, and answers
 * lookups for those scenes and their root objects. LoadScenes returns a coroutine that unloads
 * open scenes named in loadscenes, loads each of them again in order, then records every open
 * scene. GetScene and the root-object lookups read that record, so they find these scenes only
 * after the coroutine has finished. The stage helpers derive stage numbers from scene names.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;

public class SceneMerge : Singleton<SceneMerge>
{

	[SerializeField]
	private SceneData scenedata;
	
	[SerializeField]
	public List<string> loadscenes = new List<string>();
	private Dictionary<string,Scene> scenes = new Dictionary<string, Scene>();

	[SerializeField]
	public List<string> editorscenes = new List<string>();

	private void Awake()
	{
		if(CheckInstance() == true)
		{
			this.gameObject.name = "SceneMerge";
		}
	}

	public static void SceneInit()
	{
	}

	public static string GetActiveSceneName()
	{
		return SceneManager.GetActiveScene().name;
	}

	public static int GetActiveSceneID()
	{
		int id = -1;
		string result = GetActiveSceneName().Replace("Stage",string.Empty);
		// TryParse sets id to 0 when parsing fails, so Stage03 gives 3 and a scene named Title
		// gives 0.
		int.TryParse(result,out id);
		return id;
	}

	public static int StageSceneCount()
	{
		return Singleton<SceneMerge>.Instance._StageSceneCount();
	}

	public static string NextStageSceneName()
	{
		return Singleton<SceneMerge>.Instance._NextStageSceneName();
	}

	private int _StageSceneCount()
	{
		var result = scenedata.SceneInfos.Count(stage => stage.name.Contains("Stage"));
		return result;
	}

	private string _NextStageSceneName()
	{
		var current = GetActiveSceneID();

		//TAITLEから呼ばれた場合
		if(current == -1)
		{
			return "Stage01";
		}

		// d2 pads to two digits, so a current stage of 9 gives Stage10.
		string nextsatge = PublicMethod.StringBuild("Stage",(current + 1).ToString("d2"));
		// Exactly one entry with this name must exist; no entry or a duplicate falls back to
		// Stage01.
		var result = scenedata.SceneInfos.Count(info => info.name == nextsatge);

		//次のシーンが登録されているか
		if(result == 1)
		{
			return nextsatge;
		}

		//次のステージが登録されていない場合一回目に戻る
		return "Stage01";
	}

	public static Scene GetScene(string scenename)
	{
		return Singleton<SceneMerge>.Instance._GetScene(scenename);
	}

	public static List<GameObject> GetSceneRootObject(string scenename)
	{
		return Singleton<SceneMerge>.Instance._GetScene(scenename).GetRootGameObjects().ToList();
	}

	public static T GetSceneRootObject<T>(string scenename) where T : MonoBehaviour
	{
		T result = null;
		var list = Singleton<SceneMerge>.Instance._GetScene(scenename).GetRootGameObjects().ToList();
		for(int i = 0;i < list.Count;i++)
		{
			result = list[i].GetComponent<T>();
			if(result != null)
			{
				break;
			}
		}
		return result;
	}

	private Scene _GetScene(string scenename)
	{
		// A name that was never recorded logs an error and falls back to the active scene.
		Scene result = SceneManager.GetActiveScene();
		if(scenes.ContainsKey(scenename))
		{
			result = scenes[scenename];
		}else{
			Debug.LogError(string.Format("{0}は読み込まれていないよ！！！",scenename));
		}
		return result;
	}

	public static Coroutine LoadScenes()
	{
		return Singleton<SceneMerge>.Instance._LoadScenes();
	}

	private Coroutine _LoadScenes()
	{
		return StartCoroutine(ILoadScenes());
	}

	private IEnumerator ILoadScenes()
	{
		// The loop walks from the highest index down, so unloading a scene does not shift the
		// indices still to be visited.
		int scenecount = SceneManager.sceneCount;

		//エディット時のシーンのアンロード
		for(int i = scenecount - 1;i >= 0;i--)
		{
			var editscene = SceneManager.GetSceneAt(i);
			loadscenes.ForEach(loadscene =>{
				if(editscene.name == loadscene)
				{
					SceneManager.UnloadScene(loadscene);
				}});
			yield return null;
		}

		for(int i = 0;i < loadscenes.Count;i++)
		{
			var asyncscene = SceneManager.LoadSceneAsync(loadscenes[i],LoadSceneMode.Additive);
			// Each load finishes before the next one starts, so the scenes load one at a time in
			// list order.
			yield return new WaitWhile(() => !asyncscene.isDone);
		}

		//読み込みが終わったら追加
		scenecount = SceneManager.sceneCount;
		for(int i = 0;i < scenecount;i++)
		{
			var scene = SceneManager.GetSceneAt(i);
			// Scenes already in the map are skipped; Dictionary.Add throws if another scene has a
			// name that is already recorded.
			if(scenes.ContainsValue(scene) == false)
			{
				scenes.Add(scene.name,scene);
				yield return null;
			}
		}

		yield return null;
	}
}
