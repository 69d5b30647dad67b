/*
 * Runs a seven-press sequence puzzle: each press passes an object whose name is an index, swaps
 * that index's before and after objects for 0.5 s, lights the next confirm marker and records the
 * index. Once seven presses are recorded, the sequence is compared with answers. A match lights
 * oklamp and sends "ArmorInputAfter" to mana after 0.5 s. A miss lights nglamp and clears the
 * markers and count 0.5 s later. InputInit resets the count, the recorded presses and the markers
 * for a new attempt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArmorInput : MonoBehaviour
{
	public List<Collider> pushes = new List<Collider>();

	public List<GameObject> befores = new List<GameObject>();

	public List<GameObject> afters = new List<GameObject>();

	public List<GameObject> confirms = new List<GameObject>();

	public GameObject oklamp;

	public GameObject nglamp;

	public Manager06 mana;

	private int pushcnt;

	private List<int> pushed = new List<int>();

	/// <summary>
	/// Seven entries, one for each of the seven presses that KeyCheck waits for, compared in order.
	/// </summary>
	private List<int> answers = new List<int>
	{
		2,
		0,
		2,
		0,
		0,
		2,
		1
	};

	public void InputInit()
	{
		pushcnt = 0;
		pushed.Clear();
		for (int i = 0; i < confirms.Count; i++)
		{
			confirms[i].SetActive(false);
		}
	}

	/// <summary>
	/// All colliders go off together so no second press lands during the 0.5 s swap; ArmorChange
	/// turns them back on.
	/// </summary>
	public void OnArmor(GameObject obj)
	{
		for (int i = 0; i < pushes.Count; i++)
		{
			pushes[i].enabled = false;
		}
		confirms[pushcnt].SetActive(true);
		pushcnt++;
		PushedKey(obj.name);
	}

	private void PushedKey(string name)
	{
		int figure = -1;
		int.TryParse(name, out figure);
		if (0 <= figure)
		{
			pushed.Add(figure);
		}
		befores[figure].SetActive(false);
		afters[figure].SetActive(true);
		StartCoroutine(ArmorChange(name));
		KeyCheck();
	}

	private IEnumerator ArmorChange(string name)
	{
		yield return new WaitForSeconds(0.5f);
		int figure = -1;
		int.TryParse(name, out figure);
		afters[figure].SetActive(false);
		befores[figure].SetActive(true);
		for (int i = 0; i < pushes.Count; i++)
		{
			pushes[i].enabled = true;
		}
	}

	private void KeyCheck()
	{
		if (pushcnt >= 7)
		{
			if (MyExtention.ListEqual(pushed, answers))
			{
				AudioController.Play("correct");
				oklamp.SetActive(true);
				StartCoroutine(OkAfter());
			}
			else
			{
				nglamp.SetActive(true);
				// pushed is cleared at once, but pushcnt is reset only in NgAfter, so the markers
				// stay lit until the lamp goes out.
				pushed.Clear();
				StartCoroutine(NgAfter());
			}
		}
	}

	private IEnumerator OkAfter()
	{
		yield return new WaitForSeconds(0.5f);
		mana.SendMessage("ArmorInputAfter");
	}

	private IEnumerator NgAfter()
	{
		yield return new WaitForSeconds(0.5f);
		pushcnt = 0;
		for (int i = 0; i < confirms.Count; i++)
		{
			confirms[i].SetActive(false);
		}
		nglamp.SetActive(false);
	}
}
