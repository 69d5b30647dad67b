/*
 * Creates and controls one AdMob banner per component. Init turns the size and position from the
 * settings into SDK values, builds a BannerView with the platform's ad unit ID, adds each test
 * device to the request and loads an ad. Show, Hide and OnDestroy all act on that view, so Init
 * must run before any of them.
 */
using UnityEngine;

namespace Ad.Admob
{
	public class AdmobBanner : MonoBehaviour
	{
		private GoogleMobileAds.Api.AdSize adsize;
		private GoogleMobileAds.Api.AdPosition point;

		public GoogleMobileAds.Api.BannerView Self
		{
			get;
			private set;
		}

		/// <summary>
		/// バナーを生成
		/// </summary>
		/// <param name="testids">テスト端末のIDをいれる</param>
		/// <param name="info">アカウントID、サイズ、位置が含まれたデータ</param>
		public void Init(string[]testids, AdSettings.Admob.AdBaseBanner info)
		{
			if(info.GetSize == AdSettings.Admob.BannerSize.SMART)
			{
				this.adsize = GoogleMobileAds.Api.AdSize.Banner;
			}
			else if(info.GetSize == AdSettings.Admob.BannerSize.RECTANGLE)
			{
				this.adsize = GoogleMobileAds.Api.AdSize.MediumRectangle;
			}
			if (info.GetPoint == AdSettings.Admob.Point.TOP)
			{
				this.point = GoogleMobileAds.Api.AdPosition.Top;
			}
			else if (info.GetPoint == AdSettings.Admob.Point.CENTER)
			{
				this.point = GoogleMobileAds.Api.AdPosition.Bottom;
			}
			else if (info.GetPoint == AdSettings.Admob.Point.BOTTOM_CENTER)
			{
				this.point = GoogleMobileAds.Api.AdPosition.Bottom;
			}

			this.Self = new GoogleMobileAds.Api.BannerView (info.GetID, this.adsize,this.point );
			GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder ();
			// Each ID becomes a test device on the request. An empty array sends a plain request.
			for (int i = 0; i < testids.Length; i++) 
			{
				builder.AddTestDevice (testids [i]);
			}
			this.Self.LoadAd(builder.Build() );
		}

		public void Show()
		{
			this.Self.Show ();
		}

		public void Hide()
		{
			this.Self.Hide ();
		}

		private void OnDestroy ()
		{
			this.Self.Destroy ();
		}

	}
}
