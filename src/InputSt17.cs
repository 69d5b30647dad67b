/*
 * Checks a code entered on digit buttons whose GameObject names are the digits. A press lights the
 * next confirm marker, records the digit and plays that key's tween forward; 0.1 s later the tween
 * plays back and KeyCheck runs. Once four digits are in, a match lights oklamp and sends
 * InputAfter to mana after 0.5 s. A mismatch lights nglamp, clears the digits and disables the key
 * colliders until NgBack resets everything 0.5 s later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class InputSt17 : MonoBehaviour {

	public Manager17 mana;
	public List<TweenScale> keys;
	public List<GameObject> confirms;
	public GameObject oklamp;
	public GameObject nglamp;
	public GameObject clearafter;

	List<int> answer;
	List<int> pushes;
	/// <summary>
	/// Index of the next confirms marker to light; only NgBack sets it back to zero.
	/// </summary>
	int pushcnt;


	public InputSt17()
	{
		keys = new List<TweenScale>();
		confirms = new List<GameObject>();
		answer = new List<int> { 1, 5, 8, 1 };
		pushes = new List<int>();

	}
	public void OnKey(GameObject obj)
	{
		AudioController.Play("inputbutton");
		confirms[pushcnt].SetActive(true);
		pushcnt += 1;
		PushedKey(obj.name);

	}

	void PushedKey(string name)
	{
		int key = -1;

		// A failed parse leaves key at 0. Such a press adds nothing to pushes and animates
		// keys[0].
		int.TryParse(name, out key);
		// TryParse always writes key, giving 0 for a non-numeric name, so this test holds and
		// every press appends a digit.
		if (key >= 0)
		{
			pushes.Add(key);
		}

		keys[key].PlayForward();

		StartCoroutine(KeyChange(name));

	}

	IEnumerator KeyChange(string name)
	{
		yield return new WaitForSeconds(0.1f);
		int key = -1;

		int.TryParse(name, out key);
		keys[key].PlayReverse();
		KeyCheck();
	}

	void KeyCheck()
	{

		if (pushes.Count == answer.Count)
		{
                        
			if (pushes.ListEqual(answer))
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

				for (int i = 0; i < keys.Count; i++ )
				{
					keys[i].GetComponent<Collider>().enabled = false;
				}
				pushes.Clear();

				StartCoroutine(NgBack());
			}
		}
	}

	IEnumerator OkBtn()
	{
		yield return new WaitForSeconds(0.5f);
		mana.SendMessage("InputAfter");
	}

	IEnumerator NgBack()
	{
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < keys.Count; i++)
		{
			keys[i].GetComponent<Collider>().enabled = true;
		}
		pushcnt = 0;
		for (int i = 0; i < confirms.Count; i++)
		{
			confirms[i].SetActive(false);
		}
		nglamp.SetActive(false);
	}



        
}
