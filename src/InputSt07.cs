/*
 * Runs a three-dial lock. Each key cycles through its own list of objects, showing only the entry
 * at its index and wrapping to zero past the end. After every press the three indices are checked
 * against a fixed combination. The first match plays a sound, shows the lamp and the follow-up
 * object, and sends TenkeyAfter to the manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputSt07 : MonoBehaviour {

	public Manager07 mana;
	public List<GameObject> key01 = new List<GameObject>();
	public List<GameObject> key02 = new List<GameObject>();
	public List<GameObject> key03 = new List<GameObject>();
	public GameObject oklamp;
	private int key01cnt;
	private int key02cnt;
	private int key03cnt;
	public GameObject clearafter;
	private bool tenkeyafter;

	public void OnKey01(){
		AudioController.Play("inputbutton");
		key01[key01cnt].SetActive(false);
		key01cnt++;
		if(key01cnt >=key01.Count)key01cnt=0;
		key01[key01cnt].SetActive(true);
		KeyCheck();
		}
	public void OnKey02(){
		AudioController.Play("inputbutton");
		key02[key02cnt].SetActive(false);
		key02cnt++;
		if(key02cnt >=key02.Count)key02cnt=0;
		key02[key02cnt].SetActive(true);
		KeyCheck();
		}
	public void OnKey03(){
		AudioController.Play("inputbutton");
		key03[key03cnt].SetActive(false);
		key03cnt++;
		if(key03cnt >=key03.Count)key03cnt=0;
		key03[key03cnt].SetActive(true);
		KeyCheck();
		}

	void KeyCheck(){
		// Indices 4, 1, 5 means four, one and five presses from the start, counted modulo each
		// list's length; tenkeyafter makes the success fire only once.
		if(key01cnt ==4 && key02cnt==1 && key03cnt==5 && !tenkeyafter){
			tenkeyafter = true;
			AudioController.Play("correct");
			oklamp.SetActive(true);
			clearafter.SetActive(true);
			mana.SendMessage("TenkeyAfter");
			}
		}

}
