// Stand-in for the i-mobile plug-in (IMobileSdkAdsUnityPlugin): keeps registered spots and the visibility of
// each inline ad view it shows; showing prints "ad: imobile <type> <spot> shown".
using System;
using System.Collections.Generic;

public class IMobileSdkAdsUnityPlugin
{
	public enum AdType { BANNER, MEDIUM_RECTANGLE }
	public enum AdAlignPosition { LEFT, CENTER, RIGHT }
	public enum AdValignPosition { TOP, MIDDLE, BOTTOM }

	// Spot ids registered, and ad view id -> visible for the inline ads shown.
	public static readonly List<string> RegisteredSpots = new List<string>();
	public static readonly Dictionary<int, bool> Visible = new Dictionary<int, bool>();
	private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

	public static void registerInline(string partnerId, string mediaId, string spotId) { RegisteredSpots.Add(spotId); }
	public static void registerFullScreen(string partnerId, string mediaId, string spotId) { RegisteredSpots.Add(spotId); }

	// Shows an inline ad and returns its view id.
	public static int show(string spotId, AdType adType, AdAlignPosition align, AdValignPosition valign)
	{
		int id = Visible.Count;
		names[id] = adType.ToString().ToLower() + " " + spotId;
		Visible[id] = false;
		setVisibility(id, true);
		return id;
	}

	// Shows a full-screen ad.
	public static void show(string spotId) { Console.WriteLine("ad: imobile fullscreen " + spotId + " shown"); }

	public static void setVisibility(int adViewId, bool visible)
	{
		if (visible && !Visible[adViewId]) Console.WriteLine("ad: imobile " + names[adViewId] + " shown");
		Visible[adViewId] = visible;
	}
}
