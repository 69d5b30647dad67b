/*
 * Drives the ad layer through the Select scene. Player prefs pick a network for each slot (top
 * banner, bottom banner and rectangle), a scene is loaded and run, and then AdManager is called
 * with call tags while the test checks which named objects are on screen. The Load overload
 * declared here lets a test edit AdManager and AdInterstitial settings once the scene objects
 * exist and before the loop runs them. Interstitial tests pause and resume the application through
 * PlayerLoop, then count shows or read console lines. The asserted margins fit a 640x1136 screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AdSettings.Nend;
using NendUnityPlugin.AD;
using ZucksAdNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdTests : Play
{
	/// <summary>
	/// Reads the nend banner component on a named object. The object must exist, because
	/// GameObject.Find returns null for a missing name and GetComponent would then throw.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name).GetComponent<NendAdBanner>().IsShown; }

	[Fact]
	public void SlotsAreBuiltForTheNetworksNamedAndShownByCallTag()
	{
		// The prefs are set before Load so the scene it builds sees them. Here the top slot uses
		// WebView, and the bottom and rectangle slots use nend.
		PlayerPrefs.SetString("top_bannermode", "webview");
		PlayerPrefs.SetString("bottom_bannermode", "nend");
		PlayerPrefs.SetString("rectanglemode", "nend");
		Load("Select");
		var ads = Singleton<AdManager>.Instance;
		// Slot objects are named by a network prefix plus a two-digit index. The bottom slot has
		// two: 00 is shown at start and 01 stays hidden until its tag is called.
		Assert.NotNull(GameObject.Find("WebTopBanner00"));
		Assert.True(Shown("NendBottomBanner00"));
		Assert.False(Shown("NendBottomBanner01"));

		// Hiding one bottom tag and showing the other swaps which bottom banner is on screen: 00
		// goes off and 01 comes on.
		ads.BannerHide("下段バナー");
		ads.BannerShow("下段バナーUP");
		Assert.False(Shown("NendBottomBanner00"));
		Assert.True(Shown("NendBottomBanner01"));
		ads.RectangleShow("レクタングル");
		Assert.True(Shown("NendAdRectangle00"));
		// An empty tag is expected to hide whatever rectangle or banner is shown, as the asserts
		// after these calls check.
		ads.RectangleHide("");
		ads.BannerHide("");
		Assert.False(Shown("NendAdRectangle00"));
		Assert.False(Shown("NendBottomBanner01"));
		// a WebView banner whose settings ask for automatic display shows itself once loaded
		var auto = new GameObject("auto").AddComponent<Ad.WebView.AdWebViewBanner>();
		auto.BannerInit(new AdSettings.WebView.AdWebViewSettings.BannerInfo { automaticDisplay = true });
		Assert.True(auto.GetComponent<WebViewObject>().IsVisible);
		// PlayerLoop.Exceptions holds exceptions raised during frames, and it is expected to be
		// empty after all the calls above.
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AdsOffFallsBackToNend()
	{
		// With ads turned off, the top slot is expected to ignore its webview pref and use nend. A
		// nend top banner therefore exists and no WebView one does.
		PlayerPrefs.SetString("adenable", "adoff");
		PlayerPrefs.SetString("top_bannermode", "webview");
		Load("Select");
		Assert.Equal(AdType.AdBannerType.Nend, Singleton<AdManager>.Instance.TopBannerType);
		Assert.NotNull(GameObject.Find("NendTopBanner00"));
		Assert.Null(GameObject.Find("WebTopBanner00"));
	}

	[Fact]
	public void AnOutboundLinkSuppressesTheResumeInterstitialOnce()
	{
		Load("Select");
		// The count is read after loading, so only shows caused by the pause and resume below are
		// measured.
		int shown = NendAdInterstitial.Instance.ShowCount;
		// Setting the exclusion flag before a pause makes the next resume show no interstitial.
		// The resume after that shows exactly one, so one resume uses the flag up.
		AdInterstitial.IsExclusion = true;
		PlayerLoop.ApplicationPause(true);
		PlayerLoop.ApplicationPause(false);
		Assert.Equal(shown, NendAdInterstitial.Instance.ShowCount);
		PlayerLoop.ApplicationPause(true);
		PlayerLoop.ApplicationPause(false);
		Assert.Equal(shown + 1, NendAdInterstitial.Instance.ShowCount);
	}

	// Loads the scene with a designer's inspector values on its ads, set before the scene starts.
	static void Load(string scene, Action<AdManager, AdInterstitial> design)
	{
		Scenes.Register();
		// The builder hook builds the named scene first, so FindObjectOfType finds the AdManager
		// and AdInterstitial that the design callback edits.
		PlayerLoop.SceneBuilder = name => { Scenes.Build(name); design(UnityEngine.Object.FindObjectOfType<AdManager>(), UnityEngine.Object.FindObjectOfType<AdInterstitial>()); };
		SceneManager.LoadScene(scene);
		// The loop then advances 6 seconds, so checks after Load see the ads in the state they
		// reach by then.
		PlayerLoop.Run(6f);
	}

	// Whether the network's ad on the object of that name is on screen.
	static bool OnScreen(string name)
	{
		// Checks component types in a fixed order and reads that network's own visibility flag. An
		// object with none of the first four components is read as an i-mobile banner.
		var ad = GameObject.Find(name);
		if (ad.GetComponent<FiveAdRectangle>() != null) return ad.GetComponent<FiveAdRectangle>().IsShown;
		if (ad.GetComponent<WebViewObject>() != null) return ad.GetComponent<WebViewObject>().IsVisible;
		if (ad.GetComponent<ZucksAdNetworkBanner>() != null) return ad.GetComponent<ZucksAdNetworkBanner>().IsShown;
		if (ad.GetComponent<Ad.Admob.AdmobBanner>() != null) return ad.GetComponent<Ad.Admob.AdmobBanner>().Self.IsShown;
		// The i-mobile banner keeps its view id in a private field, read here by reflection. A
		// negative id counts as hidden, and the check before indexing keeps a negative id out of
		// the Visible table.
		int view = (int)typeof(Ad.Imobile.ImobileAdBanner).GetField("adviewid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ad.GetComponent<Ad.Imobile.ImobileAdBanner>());
		return view >= 0 && IMobileSdkAdsUnityPlugin.Visible[view];
	}

	[Fact]
	public void EveryNetworksBannerAndRectangleSlotsBuildAndFollowTheirTags()
	{
		// Each entry is split on spaces: net[0] is the pref value, and net[1] to net[3] are the
		// name prefixes of the top banner, bottom banner and rectangle.
		foreach (var net in new[] { "webview WebTopBanner WebBottomBanner WebViewAdRectangle", "imobile ImobileTopBanner ImobileBottomBanner ImobileAdRectangle",
			"zucks ZuckTopBanner ZuckBottomBanner ZucksAdRectangle", "admob AdmobTopBanner AdmobBottomBanner AdmobRectangle" }.Select(n => n.Split(' ')))
		{
			// All three slots get the same network, so no nend top banner may be built.
			foreach (var slot in new[] { "top_bannermode", "bottom_bannermode", "rectanglemode" }) PlayerPrefs.SetString(slot, net[0]);
			Load("Select");
			var ads = Singleton<AdManager>.Instance;
			Assert.Null(GameObject.Find("NendTopBanner00"));
			// After loading, the top banner and the first bottom banner are expected on screen,
			// and the second bottom banner and the rectangle off.
			Assert.True(OnScreen(net[1] + "00") && OnScreen(net[2] + "00"));
			Assert.False(OnScreen(net[2] + "01") || OnScreen(net[3] + "00"));
			ads.BannerHide("下段バナー");
			ads.BannerShow("下段バナーUP");
			ads.RectangleShow("レクタングル");
			// After the tag calls, the top banner stays up, the bottom slot has swapped to 01 and
			// the rectangle is shown.
			Assert.True(OnScreen(net[1] + "00") && OnScreen(net[2] + "01") && OnScreen(net[3] + "00"));
			Assert.False(OnScreen(net[2] + "00"));
			ads.BannerHide("");
			ads.RectangleHide("");
			Assert.False(OnScreen(net[1] + "00") || OnScreen(net[2] + "01") || OnScreen(net[3] + "00"));
		}
		// Five has rectangles only, which AdInterstitial makes on the first show
		PlayerPrefs.SetString("rectanglemode", "five");
		Load("Select");
		// Assert.False needs the object to be found. This first call, with a tag the rectangle is
		// not set for, is therefore expected to create FiveAdRectangle00 hidden.
		Singleton<AdManager>.Instance.RectangleShow("上段バナー");
		Assert.False(OnScreen("FiveAdRectangle00"));
		Singleton<AdManager>.Instance.RectangleShow("レクタングル");
		Assert.True(OnScreen("FiveAdRectangle00"));
		Singleton<AdManager>.Instance.RectangleHide("");
		Assert.False(OnScreen("FiveAdRectangle00"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void InterstitialsOfEachFlaggedNetworkShowOnResume()
	{
		// The real console writer is kept so it can be restored after each capture, before the
		// captured text is read.
		var console = Console.Out;
		// The flags combine as bits, so one field value can ask for several networks at once.
		var all = AdInterstitial.AdInterstitialType.Nend | AdInterstitial.AdInterstitialType.Imobile | AdInterstitial.AdInterstitialType.UnityAds | AdInterstitial.AdInterstitialType.Zucks;
		// i-mobile's text popup is flagged on its own: flagged with its normal interstitial, neither shows
		foreach (var flagged in new[] { all, AdInterstitial.AdInterstitialType.ImobileText })
		{
			// The private interstitialtype field is set by reflection inside the design callback,
			// before the scene runs.
			Load("Select", (ads, ad) => typeof(AdInterstitial).GetField("interstitialtype", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ad, flagged));
			var printed = new System.IO.StringWriter();
			Console.SetOut(printed);
			PlayerLoop.ApplicationPause(true);
			PlayerLoop.ApplicationPause(false);
			Console.SetOut(console);
			// With all four flags, one line per network is expected, in this order. ImobileText
			// alone prints the same fullscreen line as i-mobile's normal interstitial. Lines are
			// trimmed and filtered on the "ad: " prefix, so other console output is ignored.
			Assert.Equal(flagged == all ? new[] { "ad: nend interstitial 0 shown", "ad: imobile fullscreen  shown", "ad: unity ads rewardedVideo shown", "ad: zucks interstitial  shown" }
				: new[] { "ad: imobile fullscreen  shown" }, printed.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("ad: ")));
		}
	}

	[Fact]
	public void AdRectBasePlacesARectangleInItsArea()
	{
		// The settings fields edited below are private, so they are reached through reflection
		// with these flags.
		const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
		foreach (var mode in new[] { "nend", "webview" })
		{
			PlayerPrefs.SetString("rectanglemode", mode);
			AdRectBaseoObj box = null;
			var icon = new AdNendSettings.AdIconInfo.IconInfo();
			Load("Select", (ads, ad) =>
			{
				// an ad camera of one unit a pixel; the area of the "レクタングル" slots, 300x250 with its centre at (100, 200)
				ads.AdCamera.orthographicSize = Screen.height / 2f;
				var area = new GameObject("Area").AddComponent<AdRectBase>();
				area.transform.SetParent(ads.transform, false);
				typeof(AdRectBase).GetField("adtag", field).SetValue(area, "レクタングル");
				box = new GameObject("Box", typeof(RectTransform), typeof(UnityEngine.UI.Image), typeof(BoxCollider2D), typeof(AdRectBaseoObj)).GetComponent<AdRectBaseoObj>();
				box.transform.SetParent(area.transform, false);
				box.transform.position = new Vector3(100f, 200f, 0f);
				((RectTransform)box.transform).sizeDelta = new Vector2(300f, 250f);
				box.EditorInit();
				area.SetUp();
				// placed from it: nend's rectangle (a gravity of 64 or more), WebView's (CUSTOM), and a nend icon of that tag
				typeof(AdNendSettings.AdBannerInfo).GetField("gravitys", field).SetValue(ads.GetAdSettings.GetNendInfo.GetRectanInfo[0], new List<NendUnityPlugin.Common.Gravity> { NendUnityPlugin.Common.Gravity.RECT });
				ads.GetAdSettings.GetWebViewInfo.GetRectangleInfo[0].gravity = AdSettings.WebView.AdWebViewSettings.Gravity.CUSTOM;
				var icons = new AdNendSettings.AdIconInfo();
				typeof(AdNendSettings.AdBaseInfo).GetField("calltag", field).SetValue(icons, "レクタングル");
				typeof(AdNendSettings.AdIconInfo).GetField("icons", field).SetValue(icons, new List<AdNendSettings.AdIconInfo.IconInfo> { icon });
				typeof(AdNendSettings.AdIconInfo.IconInfo).GetField("margin", field).SetValue(icon, new AdNendSettings.Margin());
				ads.GetAdSettings.GetNendInfo.GetIconInfo.Add(icons);
			});
			// margins from the screen's left, top, right and bottom edges
			var nend = mode == "nend" ? ((AdNendSettings.AdBannerInfo)GameObject.Find("NendAdRectangle00").GetComponent<NendAdBanner>().Settings).GetMargin : null;
			var web = mode == "webview" ? GameObject.Find("WebViewAdRectangle00").GetComponent<WebViewObject>() : null;
			// The box spans x -50..250 and y 75..325 from the screen centre. On a 640x1136 screen
			// that gives left 320 - 50 = 270, right 320 - 250 = 70, top 568 - 325 = 243 and bottom
			// 568 + 75 = 643.
			Assert.Equal(new[] { 270f, 243f, 70f, 643f }, nend != null ? new[] { nend.left, nend.top, nend.right, nend.bottom }
				: new float[] { web.MarginLeft, web.MarginTop, web.MarginRight, web.MarginBottom });
			// an icon's in dp, its right the area's right edge; its size the area's width
			float dp = DeviceInfo.DpiRatio;
			// The icon uses the same edges scaled by DpiRatio, except right, which is measured
			// from the screen's left edge: 270 + 300 = 570.
			Assert.Equal(new[] { 270f * dp, 243f * dp, 570f * dp, 643f * dp }, new[] { icon.GetMargin.left, icon.GetMargin.top, icon.GetMargin.right, icon.GetMargin.bottom });
			// The size is the area's width in dp, truncated to int: (570 - 270) * dp.
			Assert.Equal((int)(570f * dp - 270f * dp), icon.GetSize);
			// the area is hidden under the ad, on the "Ad" layer
			Assert.False(box.GetComponent<BoxCollider2D>().enabled);
			Assert.Equal(LayerMask.NameToLayer("Ad"), box.gameObject.layer);
		}
	}

	[Fact]
	public void BannerAnchorKeepsItsObjectClearOfTheBanner()
	{
		// The ToolPos pref adds 30 to the distance kept from the screen edge.
		PlayerPrefs.SetInt("ToolPos", 30);
		// a main camera of one unit a pixel; NGUI's camera two units high
		var main = new GameObject("Main Camera").AddComponent<Camera>();
		main.orthographicSize = Screen.height / 2f;
		var ui = new GameObject("UI Camera").AddComponent<Camera>();
		ui.orthographicSize = 1f;
		// Each anchor starts at x 7, so the asserts can check that only its y is moved.
		Func<BannerAnchor.Point, BannerAnchor.Type, BannerAnchor> anchor = (point, type) =>
		{
			var a = new GameObject(point + " " + type).AddComponent<BannerAnchor>();
			a.transform.position = new Vector3(7f, 0f, 0f);
			a.point = point; a.type = type; a.main_camera = main; a.ui_camera = ui;
			return a;
		};
		var top = anchor(BannerAnchor.Point.TopCenter, BannerAnchor.Type.Sprite2D);
		var bottom = anchor(BannerAnchor.Point.BottomCenter, BannerAnchor.Type.Sprite2D);
		var ngui = anchor(BannerAnchor.Point.BottomCenter, BannerAnchor.Type.NGUI);
		PlayerLoop.Step();
		// a banner's 50 dp and the toolbar's offset from the screen's top or bottom edge
		float edge = 50f * DeviceInfo.WebDpiRatio + 30f;
		// For example, with a WebDpiRatio of 1 the edge is 80, and on a 1136-high screen the top
		// anchor goes to y 568 - 80 = 488.
		Assert.Equal(new Vector3(7f, Screen.height / 2f - edge, 0f), top.transform.position);
		Assert.Equal(new Vector3(7f, edge - Screen.height / 2f, 0f), bottom.transform.position);
		// NGUI's camera spans -1..1 over the screen height, so the same distance becomes 2 * edge
		// / height - 1. With edge 80 and height 1136 that is about -0.859.
		Assert.Equal(2f * edge / Screen.height - 1f, ngui.transform.position.y, 4);
		// timing: placed at start only
		top.timing = true;
		// Both anchors are moved to the origin. After one frame the top one, placed only at start,
		// stays there, while the bottom one is put back at its edge.
		top.transform.position = bottom.transform.position = Vector3.zero;
		PlayerLoop.Step();
		Assert.Equal(Vector3.zero, top.transform.position);
		Assert.Equal(edge - Screen.height / 2f, bottom.transform.position.y);
	}
}
