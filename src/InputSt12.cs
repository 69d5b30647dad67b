/*
 * Checks a keypad code against a stored answer. Each key press plays a sound, lights the next
 * marker in confirms, hides the key for 0.1 s and records the key's digit. Once as many digits as
 * the answer holds have been entered, the sequence is judged. A match shows clearafter and ok and,
 * after 0.5 s, sends TenkeyAfter to mana. A mismatch shows no, clears the entry and count, and
 * after 0.5 s hides every marker and no.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class InputSt12 : MonoBehaviour {
		public Manager12 mana;
		public List<GameObject> keys;
		public List<GameObject> confirms;
		public GameObject ok;
		public GameObject no;
		public GameObject clearafter;
		private List<int> pushes;
		private List<int> answers;
		/// <summary>
		/// Index of the next confirms marker to light, so confirms needs at least as many entries
		/// as the answer has digits.
		/// </summary>
		private int pushcnt;

		public InputSt12(){
				keys = new List<GameObject> ();
				confirms = new List<GameObject> ();
				pushes = new List<int> ();
				var ans = new List<int>();
				ans.Add (1);
				ans.Add (2);
				ans.Add (5);
				ans.Add (8);
				ans.Add (7);
				ans.Add (6);
				ans.Add (3);
				ans.Add (0);
				answers = ans;
		}
	// テンキーが入力された時の処理。
		public void OnKey(GameObject obj){
				AudioController.Play ("inputbutton");
				confirms [pushcnt].SetActive(true);
				pushcnt++;
				PushedKey (obj.name);
		}

		private void PushedKey(string name){
				int key = -1;
				// The pressed key's GameObject name is read as its digit, which is both the
				// recorded value and the index into keys.
				int.TryParse(name, out key);
				if (key >= 0){
						pushes.Add(key);
				}
				keys[key].SetActive(false);
				StartCoroutine(KeyChange(key));
				KeyCheck();
		}
		private IEnumerator KeyChange(int key){
				yield return new WaitForSeconds(0.1f);
				keys[key].SetActive(true);
		}
	// テンキーを入力した時にチェックするメソッド。
		private void KeyCheck(){
		// The entry is judged only when it reaches the answer's length of eight digits, so shorter
		// entries are never checked.
		if (pushes.Count == answers.Count) {
			if (pushes.ListEqual (answers)) {
				AudioController.Play ("correct");
				clearafter.SetActive (true);
				ok.SetActive (true);
				StartCoroutine (IOkAfter ());
			} else {
				AudioController.Play ("decorrect");
				no.SetActive (true);
				pushcnt = 0;
				pushes.Clear ();
				StartCoroutine (INgAfter ());
			}
		}
		}
		private IEnumerator IOkAfter(){
				yield return new WaitForSeconds(0.5f);
				mana.SendMessage ("TenkeyAfter");
		}
		private IEnumerator INgAfter(){
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < confirms.Count; i++) {
						confirms [i].SetActive (false);
				}
				no.SetActive (false);
		}
}
