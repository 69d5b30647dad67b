// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): banner and interstitial views that keep
// their loaded/shown state and print "ad: admob ... shown"; a shown interstitial reports closed (finished).
using System;
using System.Collections.Generic;

#pragma warning disable 67
namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize MediumRectangle = new AdSize(300, 250);
		public int Width { get; private set; }
		public int Height { get; private set; }
		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdRequest
	{
		public List<string> TestDevices { get; private set; }
		private AdRequest(List<string> devices) { TestDevices = devices; }

		public class Builder
		{
			private List<string> devices = new List<string>();
			public Builder AddTestDevice(string deviceId) { devices.Add(deviceId); return this; }
			public AdRequest Build() { return new AdRequest(new List<string>(devices)); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public string AdUnitId { get; private set; }
		public AdSize Size { get; private set; }
		public AdPosition Position { get; private set; }
		public bool IsLoaded { get; private set; }
		public bool IsShown { get; private set; }
		public bool IsDestroyed { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			AdUnitId = adUnitId; Size = size; Position = position;
		}

		/// <summary>
		/// Loads at once with no network request and raises OnAdLoaded before returning;
		/// OnAdFailedToLoad is never raised here, unlike the real plug-in, which loads
		/// asynchronously and can fail.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (!IsShown) Console.WriteLine("ad: admob banner " + AdUnitId + " shown");
			IsShown = true;
		}

		public void Hide() { IsShown = false; }
		public void Destroy() { IsShown = false; IsDestroyed = true; }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public string AdUnitId { get; private set; }
		public int ShowCount { get; private set; }
		private bool loaded;

		public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }

		/// <summary>
		/// The interstitial also loads at once and cannot fail, and the request's test devices are
		/// ignored.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		// One load serves one show; the ad then reports closed, as after the player closes it.
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			ShowCount++;
			Console.WriteLine("ad: admob interstitial " + AdUnitId + " shown");
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}

		public void Destroy() { loaded = false; }
	}
}
