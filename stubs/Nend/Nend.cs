// Stand-in for the nend plug-in (NendUnityPlugin.AD / .Common): banner and icon components that load on
// their first frame (raising AdLoaded and AdReceived), keep shown/hidden state and print "ad: nend ... shown".
using System;
using UnityEngine;

#pragma warning disable 67
namespace NendUnityPlugin.Common
{
	[Flags]
	public enum Gravity
	{
		TOP_CENTER = 1,
		// 64 and above: the game places the slot in its own AdRectBase area (AdManager reads GetBitGravity >= 64)
		RECT = 64
	}

	public class NendAdErrorEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}

namespace NendUnityPlugin.AD
{
	using NendUnityPlugin.Common;

	// The game hands its own settings object (AdSettings.Nend...); the plug-in here cannot see the game's types,
	// so it keeps the object as given.
	public abstract class NendAd : MonoBehaviour
	{
		public event EventHandler AdLoaded;
		public event EventHandler AdReceived;
		public event EventHandler<NendAdErrorEventArgs> AdFailedToReceive;
		public event EventHandler AdClicked;
		public object Settings { get; private set; }
		public bool IsLoaded { get; private set; }
		public bool IsShown { get; private set; }
		protected abstract string Kind { get; }

		public void SetSettings(object settings) { Settings = settings; }

		// Loads on the first frame, after the caller has subscribed to the events.
		private void Start()
		{
			IsLoaded = true;
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			if (AdReceived != null) AdReceived(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (!IsShown) Console.WriteLine("ad: nend " + Kind + " " + name + " shown");
			IsShown = true;
		}

		public void Hide() { IsShown = false; }
	}

	public class NendAdBanner : NendAd
	{
		public event EventHandler AdBacked;
		protected override string Kind { get { return "banner"; } }
	}

	public class NendAdIcon : NendAd
	{
		protected override string Kind { get { return "icon"; } }
	}
}

namespace NendUnityPlugin.AD
{
	// The interstitial: Load keeps the api key and spot; every Show after a load prints "ad: nend interstitial <spot> shown".
	public class NendAdInterstitial
	{
		private static NendAdInterstitial instance;
		public static NendAdInterstitial Instance { get { if (instance == null) instance = new NendAdInterstitial(); return instance; } }
		public string ApiKey { get; private set; }
		public string SpotId { get; private set; }
		public bool IsLoaded { get; private set; }
		public int ShowCount { get; private set; }

		public void Load(string apiKey, string spotId)
		{
			ApiKey = apiKey; SpotId = spotId; IsLoaded = true;
		}

		public void Show()
		{
			if (!IsLoaded) return;
			ShowCount++;
			Console.WriteLine("ad: nend interstitial " + SpotId + " shown");
		}
	}
}
