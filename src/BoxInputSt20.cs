/*
 * Runs a three-button code lock. Each press records the number read from the button's name, then
 * greys out and disables that button. After three presses, KeyCheck accepts only if every recorded
 * number is in answers. A match shows oklamp and cleaafter, then calls mana.BoxInputAfter 0.5 s
 * later. A miss shows nglamp, disables all buttons, and NgBack restores them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoxInputSt20 : MonoBehaviour {
	public Manager20 mana;
	public List<GameObject> btns = new List<GameObject>();
	public GameObject oklamp, nglamp;
	public GameObject cleaafter;

	List<int> pushes = new List<int>();
	List<int> answers = new List<int>(){1,7,8};
	int pushcnt;
	
	/********************************************************/
	//	Btn操作
	/********************************************************/
	public void OnKey(GameObject obj){
		AudioController.Play("inputbutton");
		pushcnt++;
		// Takes two characters starting at index 3 of the object name. For example, a name whose
		// fourth and fifth characters are "07" gives "07", which becomes index 7 into btns.
		string tmpstr = obj.name.Substring(3,2);
		PushedKey(tmpstr);
	}
	void PushedKey(string name){
		int btn = -1;
		int.TryParse(name, out btn);
		if(btn >= 0){
			pushes.Add(btn);
		}

		btns[btn].GetComponent<SpriteRenderer>().color = Color.gray;
		btns[btn].GetComponent<Collider>().enabled = false;
		KeyCheck();
	}
	void KeyCheck(){
		if(pushcnt >= 3){
			bool found = false;
			// Order does not matter. For pushes 8, 1, 7 each value is in answers, so found stays
			// true. For 8, 2, 7 the lookup of 2 leaves found false and the outer loop stops there.
			for(int i = 0; i < pushes.Count; i++){
				for(int j = 0; j < answers.Count; j++){
					if(pushes[i] == answers[j]){
						found = true;
						break;
					}else{
						found = false;
					}
				}
				if(!found){
					break;
				}
			}

			if(found){
				AudioController.Play("correct");
                cleaafter.SetActive(true);
				oklamp.SetActive(true);
				pushes.Clear();
				StartCoroutine(OkBtn());
			}else{
				AudioController.Play("decorrect");
				nglamp.SetActive(true);
				pushes.Clear();
				// A miss clears the entry and turns every button off until NgBack re-enables them
				// 0.5 s later.
				pushcnt = 0;
				for(int i = 0; i < btns.Count; i++){
					btns[i].GetComponent<Collider>().enabled = false;
				}
				StartCoroutine(NgBack());
			}
		}
	}
	IEnumerator OkBtn(){
		yield return new WaitForSeconds(0.5f);
		mana.BoxInputAfter();
	}
	IEnumerator NgBack(){
		yield return new WaitForSeconds(0.5f);
		nglamp.SetActive(false);
		for(int i = 0; i < btns.Count; i++){
			btns[i].GetComponent<SpriteRenderer>().color = Color.white;
			btns[i].GetComponent<Collider>().enabled = true;
		}
	}
}
