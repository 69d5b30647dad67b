using UnityEngine;

public class InputSt09 : MonoBehaviour {

	public Manager09 mana;
	private bool onbtn=false;
	private bool clearflg=false;
	private int btnmask;
	public GameObject clearafter;
	public GameObject oklamp;

	void Update () {
		if(!clearflg) MultiTouch();
	}

	/// <summary>
	/// Clears only when exactly two touches are down and both raycasts hit an object named "03" or
	/// "05", one on each.
	/// </summary>
	void MultiTouch(){
		if(Input.touchCount == 2){
		btnmask = 0;
		for(int i = 0; i < Input.touchCount; ++i){
			Touch touch = Input.GetTouch(i);
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			if(clearflg) break;
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit,Mathf.Infinity)) {
				Debug.Log(hit.transform.name);
				if(hit.transform.name=="03"){
					btnmask |= 1;
				}else if(hit.transform.name=="05"){
					btnmask |= 2;
				}
			}
		}
		
		if(btnmask == 3 && !clearflg){
			AudioController.Play("correct");
			clearflg=true;
			oklamp.SetActive(true);
			clearafter.SetActive(true);
			// DontRequireReceiver stops Unity from logging an error if mana has no InputAfter
			// method.
			mana.SendMessage("InputAfter",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
