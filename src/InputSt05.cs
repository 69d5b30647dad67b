/*
 * Drives four cycling dials: each button hides its dial's current face, advances that dial's
 * counter and shows the next face, then checks all four counters. A counter wraps to 0 when it
 * reaches its list's length. When the counters stand at 8, 6, 9 and 9, it plays the correct sound,
 * shows clearafter and lampok, and after 0.5 s sends "InputAfter" to mana.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputSt05 : MonoBehaviour
{
	public List<GameObject> btn00 = new List<GameObject>();

	public List<GameObject> btn01 = new List<GameObject>();

	public List<GameObject> btn02 = new List<GameObject>();

	public List<GameObject> btn03 = new List<GameObject>();

	public GameObject lampok;

	public Manager05 mana;

	public GameObject clearafter;

	private int cnt00;

	private int cnt01;

	private int cnt02;

	private int cnt03;

	public void OnBtn00()
	{
		AudioController.Play("inputbutton");
		btn00[cnt00].SetActive(false);
		cnt00++;
		// For a target of 9 to be reachable, a list needs at least ten faces, since the counter
		// never goes above Count minus one.
		if (cnt00 >= btn00.Count)
		{
			cnt00 = 0;
		}
		btn00[cnt00].SetActive(true);
		KeyCheck();
	}

	public void OnBtn01()
	{
		AudioController.Play("inputbutton");
		btn01[cnt01].SetActive(false);
		cnt01++;
		if (cnt01 >= btn01.Count)
		{
			cnt01 = 0;
		}
		btn01[cnt01].SetActive(true);
		KeyCheck();
	}

	public void OnBtn02()
	{
		AudioController.Play("inputbutton");
		btn02[cnt02].SetActive(false);
		cnt02++;
		if (cnt02 >= btn02.Count)
		{
			cnt02 = 0;
		}
		btn02[cnt02].SetActive(true);
		KeyCheck();
	}

	public void OnBtn03()
	{
		AudioController.Play("inputbutton");
		btn03[cnt03].SetActive(false);
		cnt03++;
		if (cnt03 >= btn03.Count)
		{
			cnt03 = 0;
		}
		btn03[cnt03].SetActive(true);
		KeyCheck();
	}

	private void KeyCheck()
	{
		if (cnt00 == 8 && cnt01 == 6 && cnt02 == 9 && cnt03 == 9)
		{
			AudioController.Play("correct");
			clearafter.SetActive(true);
			lampok.SetActive(true);
			StartCoroutine(IKeyOk());
		}
	}

	private IEnumerator IKeyOk()
	{
		yield return new WaitForSeconds(0.5f);
		mana.SendMessage("InputAfter");
	}
}
