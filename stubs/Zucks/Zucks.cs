// Stand-in for the Zucks Ad Network plug-in types that src/ZucksAdNetwork/ZucksAdCommon.cs does not hold:
// the manager interfaces, the position/size enums, and banner/interstitial components that keep their
// loaded/shown state and print "ad: zucks ... shown"; a shown interstitial reports dismissed (finished).
using System;
using UnityEngine;

#pragma warning disable 67
namespace ZucksAdNetwork
{
	public enum PositionX { CENTER }
	public enum PositionY { TOP, MIDDLE, BOTTOM }
	public enum AdSizeType { BANNER, RECTANGLE_BANNER }

	public interface IZucksBannerManager
	{
		event EventHandler<EventArgs> OnReceiveAd;
		event EventHandler<EventArgs> OnTapAd;
		event EventHandler<EventArgs> OnFailAd;
		void LoadBanner(string frameId, PositionX x, PositionY y, AdSizeType adSizeType, bool sizeAdjust, string unityVersion, string pluginVersion);
		void HideBanner();
		void DestroyBanner();
	}

	public interface IZucksInterstitialManager
	{
		event EventHandler<EventArgs> OnReceiveAd;
		event EventHandler<EventArgs> OnLoadFailAd;
		event EventHandler<EventArgs> OnShowAd;
		event EventHandler<EventArgs> OnShowFailAd;
		event EventHandler<EventArgs> OnCancelDisplayRate;
		event EventHandler<EventArgs> OnTapAd;
		event EventHandler<EventArgs> OnDismissAd;
		void LoadIntetrstitial(string frameId, string unityVersion, string pluginVersion);
		void ShowInterstitial();
		void DismissInterstitial();
		void DestroyInterstitial();
	}

	// A banner is loaded when first shown (OnReceiveAd is raised then).
	public class ZucksAdNetworkBanner : MonoBehaviour
	{
		public string frameId;
		public PositionX x;
		public PositionY y;
		public AdSizeType adSizeType;
		public event EventHandler<EventArgs> OnReceiveAd;
		public event EventHandler<EventArgs> OnTapAd;
		public event EventHandler<EventArgs> OnFailAd;
		public bool IsLoaded { get; private set; }
		public bool IsShown { get; private set; }

		public void Show()
		{
			if (IsShown) return;
			IsShown = true;
			Console.WriteLine("ad: zucks banner " + frameId + " shown");
			if (!IsLoaded)
			{
				IsLoaded = true;
				if (OnReceiveAd != null) OnReceiveAd(this, EventArgs.Empty);
			}
		}

		public void Hide() { IsShown = false; }
	}

	// One load serves one show; a show without a loaded ad reports OnShowFailAd.
	public class ZucksAdNetworkInterstitial : MonoBehaviour
	{
		public string frameId;
		public event EventHandler<EventArgs> OnReceiveAd;
		public event EventHandler<EventArgs> OnLoadFailAd;
		public event EventHandler<EventArgs> OnShowAd;
		public event EventHandler<EventArgs> OnShowFailAd;
		public event EventHandler<EventArgs> OnCancelDisplayRate;
		public event EventHandler<EventArgs> OnTapAd;
		public event EventHandler<EventArgs> OnDismissAd;
		public bool IsLoaded { get; private set; }
		public int ShowCount { get; private set; }

		public void Load()
		{
			IsLoaded = true;
			if (OnReceiveAd != null) OnReceiveAd(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (!IsLoaded)
			{
				if (OnShowFailAd != null) OnShowFailAd(this, EventArgs.Empty);
				return;
			}
			IsLoaded = false;
			ShowCount++;
			Console.WriteLine("ad: zucks interstitial " + frameId + " shown");
			if (OnShowAd != null) OnShowAd(this, EventArgs.Empty);
			if (OnDismissAd != null) OnDismissAd(this, EventArgs.Empty);
		}
	}
}
