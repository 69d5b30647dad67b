/*
 * Drives a four-digit keypad: each press is parsed from the pressed object's name, lights one
 * confirm marker, and plays that key's scale tween forward and then back 0.1 s later. The check
 * runs from that delayed step, so the result appears 0.1 s after the fourth digit. A match with
 * answer lights oklamp, shows clearafter and sends "InputAfter" to mana after 0.5 s. A miss plays
 * the fail sound and clears the digits; 0.5 s later it re-enables the keys and resets the markers
 * and count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputSt04 : MonoBehaviour
{
	public List<TweenScale> keys = new List<TweenScale>();

	public List<GameObject> confirms = new List<GameObject>();

	public GameObject oklamp;

	public GameObject nglamp;

	public Manager04 mana;

	public GameObject clearafter;

	private List<int> answer = new List<int>
	{
		1,
		5,
		8,
		1
	};

	private List<int> pushes = new List<int>();

	private int pushcnt;

	public void OnKey(GameObject obj)
	{
		AudioController.Play("inputbutton");
		confirms[pushcnt].SetActive(true);
		pushcnt++;
		PushedKey(obj.name);
	}

	private void PushedKey(string name)
	{
		int key = -1;
		int.TryParse(name, out key);
		if (0 <= key)
		{
			pushes.Add(key);
		}
		// From the fourth digit the keys are off: until NgBack after a miss, for good after a pass.
		if (pushes.Count >= 4)
		{
			for (int i = 0; i < keys.Count; i++)
			{
				keys[i].GetComponent<Collider>().enabled = false;
			}
		}
		keys[key].PlayForward();
		StartCoroutine(KeyChange(name));
	}

	private IEnumerator KeyChange(string name)
	{
		yield return new WaitForSeconds(0.1f);
		int key = -1;
		int.TryParse(name, out key);
		keys[key].PlayReverse();
		KeyCheck();
	}

	/// <summary>
	/// Runs once per key press; with fewer than four digits it does nothing.
	/// </summary>
	private void KeyCheck()
	{
		if (pushes.Count >= 4)
		{
			if (MyExtention.ListEqual(pushes, answer))
			{
				AudioController.Play("correct");
				clearafter.SetActive(true);
				oklamp.SetActive(true);
				StartCoroutine(OkBtn());
			}
			else
			{
				AudioController.Play("decorrect");
				nglamp.SetActive(true);
				for (int i = 0; i < keys.Count; i++)
				{
					keys[i].GetComponent<Collider>().enabled = false;
				}
				pushes.Clear();
				StartCoroutine(NgBack());
			}
		}
	}

	private IEnumerator OkBtn()
	{
		yield return new WaitForSeconds(0.5f);
		mana.SendMessage("InputAfter");
	}

	private IEnumerator NgBack()
	{
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < keys.Count; i++)
		{
			keys[i].GetComponent<Collider>().enabled = true;
		}
		pushcnt = 0;
		for (int j = 0; j < confirms.Count; j++)
		{
			confirms[j].SetActive(false);
		}
		nglamp.SetActive(false);
	}
}
