/*
 * Opens external pages from menu buttons: a review page, an app list and a prefilled mail report.
 * Start reads the review address from PlayerPrefs with a fallback and escapes the mail subject, so
 * the Pre methods rely on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class Review : MonoBehaviour {

	string review_url;//レビューのページ
	string asobi_url;

	public string email = "None";
	public string subject;//件名

	static Dictionary<string, int> qh;

	void Start()
	{
		review_url = PlayerPrefs.GetString ("reviewurl", "http://review.example/app");
		asobi_url = "http://apps.example/list";

		email = "report@game.example";
		subject = "Trick Mansion：不具合報告";
		
		// EscapeURL turns spaces into plus signs; replacing them with %20 keeps them as spaces in
		// the mailto subject.
		subject = WWW.EscapeURL(subject).Replace("+","%20");
		subject += ("ver105");
		//初期化

	}

	//ここから下に指定したURLが開く挙動を定義
	public void PreReview()
	{
		if (AdInterstitial.IsAd) {
			// Each Pre method sets the exclusion flag when IsAd is true, before the URL is opened.
			AdInterstitial.IsExclusion = true;
		}
	
		ReviewAction ("Review");
	}


	public void PreAsobi()
	{
		if (AdInterstitial.IsAd) {
			AdInterstitial.IsExclusion = true;
		}
	
		ReviewAction ("Asobi");
	}

	public void PreReport()
	{
		if (AdInterstitial.IsAd) {
			AdInterstitial.IsExclusion = true;
		}
	
		ReviewAction ("Report");
	}

	
	private void ReviewAction(string menu)
	{
		switch (menu) {
			case "Review":
				if(PlayerPrefs.GetInt("ReviewFin") != 1) {
					PlayerPrefs.SetInt ("ReviewFin" , 1);
					Application.OpenURL (review_url);
				} else {
					if(PlayerPrefs.GetInt("ReviewFin") == 1) {
						Application.OpenURL (review_url);
					}
				}
				break;
		
			case "Report":
				Application.OpenURL ("mailto:" + email + "?subject=" + subject);
				break;

			case "Asobi":
				Application.OpenURL (asobi_url);
				break;
		}
	}
}
