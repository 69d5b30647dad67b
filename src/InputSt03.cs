/*
 * Runs a five-step input made of two buttons, one recording 0 and the other 1. Each press lights
 * the next confirm lamp, plays a press-and-return tween and blocks that button for 0.3 seconds.
 * KeyOk checks the sequence. A match lights the OK lamp and tells the manager to move on after
 * half a second, while any miss, including too few presses, lights the NG lamp and resets the
 * input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputSt03 : MonoBehaviour {

	public Manager03 mana;
	public TweenScale btn01,btn02;
	public GameObject lampok,lampng,clearafter;
	public List<GameObject>confirms = new List<GameObject>();
	List<int> answers = new List<int>() {0,1,1,1,0};
	List<int> pushes = new List<int>();
	int pushcnt;


	public void OnPush01(){

		AudioController.Play ("inputbutton");
		// A press past the five lamps lights none and is still kept, so KeyOk fails it.
		if (pushcnt < confirms.Count) confirms [pushcnt].SetActive (true);
		pushcnt++;
		
		// The collider stays off until IBtnCols01 finishes the tween's reverse, so a second tap
		// can't land mid-animation.
		btn01.GetComponent<Collider>().enabled=false;
		
		btn01.PlayForward ();
		pushes.Add (0);
		
		StartCoroutine (IBtnCols01());
	}
	
	IEnumerator IBtnCols01(){
		
		yield return new WaitForSeconds(0.15f);
		
		btn01.PlayReverse ();
		
		yield return new WaitForSeconds(0.15f);
		
		btn01.GetComponent<Collider>().enabled=true;
	}
	
	public void OnPush02(){

		AudioController.Play ("inputbutton");
		if (pushcnt < confirms.Count) confirms [pushcnt].SetActive (true);
		pushcnt++;
		
		btn02.GetComponent<Collider>().enabled=false;
		
		btn02.PlayForward ();
		pushes.Add (1);
		
		StartCoroutine (IBtnCols02());
	}
	
	IEnumerator IBtnCols02(){
		yield return new WaitForSeconds(0.15f);
		
		btn02.PlayReverse ();
		
		yield return new WaitForSeconds(0.15f);
		
		btn02.GetComponent<Collider>().enabled=true;
	}

	public void KeyOk(){
		// Fewer than five presses, such as three taps and then OK, takes the same failure path as
		// a wrong sequence.
		if (pushes.Count >= 5) 
		{
			if (MyExtention.ListEqual<int> (pushes, answers)) 
			{
				AudioController.Play ("correct");
				clearafter.SetActive (true);
				lampok.SetActive (true);
				StartCoroutine (OkBtn());

			} 
			else 

			{
				AudioController.Play ("decorrect");
				lampng.SetActive (true);
				btn01.GetComponent<Collider>().enabled=false;
				btn02.GetComponent<Collider>().enabled=false;
				pushes.Clear ();
				StartCoroutine (NgBacK());
			}

		}
		else
		{
			AudioController.Play ("decorrect");
			lampng.SetActive (true);
			btn01.GetComponent<Collider>().enabled=false;
			btn02.GetComponent<Collider>().enabled=false;
			pushes.Clear ();
			StartCoroutine (NgBacK());
		}
	}

	IEnumerator OkBtn(){
		yield return new WaitForSeconds (0.5f);
		mana.SendMessage ("InputAfter");
	}
	/// <summary>
	/// Restores both buttons, pushcnt and the lamps half a second after a failure, ready for a
	/// fresh attempt.
	/// </summary>
	IEnumerator NgBacK () {

		yield return new WaitForSeconds(0.5f);
		
		btn01.GetComponent<Collider>().enabled=true;
		btn02.GetComponent<Collider>().enabled=true;
		pushcnt = 0;
		for(int i = 0;i < confirms.Count;i++){
			
			confirms[i].SetActive(false);
		}
		lampng.SetActive (false);
	}
}
