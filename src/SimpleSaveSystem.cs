/*
 * Stores per-stage chapter progress in PlayerPrefs and restores the matching object set. SaveGame
 * increments the counter only for stages 1 to 5; LoadGame reads the counter for a given stage and
 * uses it as an index into save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SimpleSaveSystem : MonoBehaviour {
	
	public List<SaveData> save;

	[System.Serializable]
	public class SaveData
	{
		public GameObject[] stage_objects;
		public GameObject[] init_objects;
	}

	public void SaveGame() 
	{
		int chapter = 0;

		switch (GameManager.stage_num)
		{
			case 1:
				chapter = PlayerPrefs.GetInt ("stage01_chapter", 0);
				chapter++;
				PlayerPrefs.SetInt ("stage01_chapter", chapter);
			break;
		
			case 2:
				chapter = PlayerPrefs.GetInt ("stage02_chapter", 0);
				chapter++;
				PlayerPrefs.SetInt ("stage02_chapter", chapter);
			break;

			case 3:
				chapter = PlayerPrefs.GetInt ("stage03_chapter", 0);
				chapter++;
				PlayerPrefs.SetInt ("stage03_chapter", chapter);
			break;
			
			case 4:
				chapter = PlayerPrefs.GetInt ("stage04_chapter", 0);
				chapter++;
				PlayerPrefs.SetInt ("stage04_chapter", chapter);
			break;

			case 5:
				chapter = PlayerPrefs.GetInt ("stage05_chapter", 0);
				chapter++;
				PlayerPrefs.SetInt ("stage05_chapter", chapter);
			break;

			default :
			break;
		}
	}

	public IEnumerator LoadGame(int stage_num) 
	{
		// The key matches SaveGame's naming, so stage 3 reads stage03_chapter; a stage never saved
		// reads 0 and loads save[0].
		int chapter = PlayerPrefs.GetInt ("stage0" + stage_num + "_chapter", 0);

		for (int i = 0; i < save.Count; i++)
		{
			for (int j = 0; j < save[i].stage_objects.Length; j++)
			{
				// Every stage object of every entry is hidden first, so only the chosen chapter's
				// init_objects end up active.
				save[i].stage_objects[j].SetActive(false);
			}
		}

		for (int i = 0; i < save[chapter].init_objects.Length; i++)
		{
			save[chapter].init_objects[i].SetActive(true);
		}

		yield return null;
	}
}
