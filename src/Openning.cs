/*
 * Plays the opening sequence: a fade-in, then frames and texts faded in and out with TweenAlpha,
 * advanced by button taps. Each tap hides the button, reverses the visible tweens and starts
 * IFrameChange, which after two seconds shows the next content. The opcnt step counter is shared
 * by both methods but only raised once the new content has shown, so a tap always matches the step
 * on screen. The third tap also fades out and loads Stage01.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Openning : MonoBehaviour {

	public List<TweenAlpha> frames = new List<TweenAlpha> ();
	public List<TweenAlpha> texts = new List<TweenAlpha> ();

	public GameObject btn;
	public TweenAlpha fade;

	/// <summary>
	/// Step index 0 to 2; case 2 never raises it, so later taps do nothing.
	/// </summary>
	int opcnt = 0;

	void Start () {

		fade.PlayForward();
		StartCoroutine(IFadeAfterEvent ());
	}
	
	IEnumerator IFadeAfterEvent () {

		// Waits 3.2 seconds after the fade starts before showing the first frame.
		yield return new WaitForSeconds (3.2f);

		frames [0].PlayForward();

		yield return new WaitForSeconds (2);

		btn.SetActive (true);
	}

	public void OnTapBtn(){

		switch (opcnt) {

		case 0:
			btn.SetActive (false);
			frames [0].PlayReverse ();
			StartCoroutine (IFrameChange ());

			break;

		case 1:
			btn.SetActive (false);
			texts [0].PlayReverse ();
			StartCoroutine (IFrameChange ());
		
			break;

		case 2:
			btn.SetActive (false);
			frames [1].PlayReverse ();
			texts [1].PlayReverse ();
			fade.PlayReverse ();
			StartCoroutine (IFrameChange ());

			break;

		default:
			break;
		
		}
	}

	IEnumerator IFrameChange (){

		yield return new WaitForSeconds (2);

		switch (opcnt) {

		case 0:
			frames [1].PlayForward();
			texts [0].PlayForward ();

			yield return new WaitForSeconds (2);

			opcnt += 1;

			btn.SetActive (true);

			break;

		case 1:
			texts [1].PlayForward ();

			yield return new WaitForSeconds (2);

			opcnt += 1;

			btn.SetActive (true);

			break;

		case 2:

			// Gives the fade-out reversed in OnTapBtn time before the scene load.
			yield return new WaitForSeconds (2);

			SceneManager.LoadScene ("Stage01");

			break;

		}



	}
}
