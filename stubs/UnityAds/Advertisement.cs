// Stand-in for Unity Ads (UnityEngine.Advertisements): always has a video ready; Show prints
// "ad: unity ads <placement> shown" and calls the result callback with ShowResult.Finished at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		public static int ShowCount { get; private set; }
		public static string LastPlacement { get; private set; }

		public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }

		public static bool IsReady() { return true; }
		public static bool IsReady(string placementId) { return true; }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowCount++;
			LastPlacement = placementId;
			Console.WriteLine("ad: unity ads " + (placementId ?? "default") + " shown");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
