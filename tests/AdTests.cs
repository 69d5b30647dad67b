using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdTests : Play
{
	static bool Shown(string name) { return GameObject.Find(name).GetComponent<NendAdBanner>().IsShown; }

	[Fact]
	public void SlotsAreBuiltForTheNetworksNamedAndShownByCallTag()
	{
		PlayerPrefs.SetString("top_bannermode", "webview");
		PlayerPrefs.SetString("bottom_bannermode", "nend");
		PlayerPrefs.SetString("rectanglemode", "nend");
		Load("Select");
		var ads = Singleton<AdManager>.Instance;
		Assert.NotNull(GameObject.Find("WebTopBanner00"));
		Assert.True(Shown("NendBottomBanner00"));
		Assert.False(Shown("NendBottomBanner01"));

		ads.BannerHide("下段バナー");
		ads.BannerShow("下段バナーUP");
		Assert.False(Shown("NendBottomBanner00"));
		Assert.True(Shown("NendBottomBanner01"));
		ads.RectangleShow("レクタングル");
		Assert.True(Shown("NendAdRectangle00"));
		ads.RectangleHide("");
		ads.BannerHide("");
		Assert.False(Shown("NendAdRectangle00"));
		Assert.False(Shown("NendBottomBanner01"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AdsOffFallsBackToNend()
	{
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
		int shown = NendAdInterstitial.Instance.ShowCount;
		AdInterstitial.IsExclusion = true;
		PlayerLoop.ApplicationPause(true);
		PlayerLoop.ApplicationPause(false);
		Assert.Equal(shown, NendAdInterstitial.Instance.ShowCount);
		PlayerLoop.ApplicationPause(true);
		PlayerLoop.ApplicationPause(false);
		Assert.Equal(shown + 1, NendAdInterstitial.Instance.ShowCount);
	}
}
