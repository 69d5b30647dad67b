/*
 * Creates one AdMob interstitial from the platform's ad unit ID, adds each test device to the
 * request and starts loading it. Show displays it and OnDestroy destroys it, so Init must run
 * first.
 */
using UnityEngine;

namespace Ad.Admob
{
	public class AdmobInterstitial : MonoBehaviour
	{
		public GoogleMobileAds.Api.InterstitialAd Self
		{
			get;
			private set;
		}

		/// <summary>
		/// インタースティシャル広告を生成
		/// </summary>
		/// <param name="testids">テスト端末のIDをいれる</param>
		/// <param name="info">アカウントIDが含まれたデータ</param>
		public void Init(string[]testids, AdSettings.Admob.AdFullScreenInfo info)
		{
			this.Self = new GoogleMobileAds.Api.InterstitialAd(info.GetID);
			GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder ();
			for (int i = 0; i < testids.Length; i++) 
			{
				builder.AddTestDevice (testids [i]);
			}
			this.Self.LoadAd( builder.Build() );
		}

		public void Show()
		{
			this.Self.Show ();
		}

		private void OnDestroy ()
		{
			this.Self.Destroy ();
		}
	}
}
