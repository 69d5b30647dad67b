/*
 * Runs the title screen. Start waits one frame, then sets up the ad singletons if present, the
 * fade and an optional package display. The start button hides the escape banner and fades out
 * over two seconds before loading a scene. The PlayerPrefs key FirstStart chooses the scene: the
 * opening on the first run, the select screen after that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System;

public class TitleManager : MonoBehaviour {

	public UI_Fade fade;

	public GameObject actbase;
	public ActPackage actpackage;
	public AdEscapeBaner escape;
	public GameObject policybtn;

	IEnumerator Start(){

		policybtn.SetActive (true);

		// Defers setup by one frame before the ad singletons are read.
		yield return null;

		if (Singleton<AdInterstitial>.Instance != null) {
			Singleton<AdInterstitial>.Instance.Init ();
		}

		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.Init ();
		}
		
		fade.Init ();

		bool ispackage = actpackage.EnableDisplay ();

		if (ispackage) {
			actpackage.LoadUniWebView ();
		}
	}

	public void OnStartBtn(){

		AudioController.Play ("decision");

		if (PlayerPrefs.GetString ("FirstStart", "no") == "no") {

			escape.Hide ();
			StartCoroutine (SceneMove ("OP"));
			// Set right after the move starts, so later runs skip the opening even if this one is
			// cut short.
			PlayerPrefs.SetString ("FirstStart", "yes");

		} else {

			escape.Hide ();
			StartCoroutine (SceneMove ("Select"));	
		}
	}

	public void OnActPackageClose(){

		actpackage.Close ();
		escape.Show ();
	}

	public IEnumerator SceneMove(string scene_name){

		yield return StartCoroutine (fade.FadeOut (2.0f));

		// A name containing Stage loads as given. Other names go through the switch: OP loads
		// Opening, and an unknown name loads nothing after the fade.
		if (scene_name.Contains ("Stage")) {

			SceneManager.LoadScene (scene_name);
		} else {

			switch(scene_name){

			case "Title":

				SceneManager.LoadScene ("Title");
				break;

			case "Select":

				SceneManager.LoadScene ("Select");
				break;

			case "OP":

				SceneManager.LoadScene ("Opening");
				break;
			}
		}

	}

	public void OnPrivacy(){

		if (AdInterstitial.IsAd) {
			
			// Flags the exit to the browser while an ad is active.
			AdInterstitial.IsExclusion = true;
		}
		string privacyUrl = "https://gamestudio.example/api/template/escape/privacypolicy.html";

		Application.OpenURL(privacyUrl);
	}
}
