/*
 * Loads the full-screen networks chosen in the interstitialtype flags, once, with settings taken
 * from AdManager, and offers one show call per network. The Nend, i-mobile and Zucks show calls do
 * nothing unless Init loaded that network. FullScreenAdShow only records whether the next resume
 * ad is skipped, and InterstitialType reports that case as an empty set. Five rectangles are built
 * on the first FiveRectanShow.
 */
using UnityEngine;
using System.Collections.Generic;

using NendUnityPlugin.AD;
using Ad.Imobile;
using Ad.Zucks;

/// <summary>
/// インタースティシャル(全画面)広告と動画広告の管理
/// 出すASPはインスペクタのフラグ(InterstitialType)で選び、どの順に出すかは派生クラス(GameInterstatial)が決める
/// </summary>
public class AdInterstitial : Singleton<AdInterstitial>
{
	/// <summary>インタースティシャルのASP(複数可)</summary>
	[System.Flags]
	public enum AdInterstitialType
	{
		/// <summary>
		/// The values are powers of two so that networks can be combined. For example, Nend | Zucks
		/// is 17, and HasFlag tests each bit.
		/// </summary>
		Nend = 1,
		Imobile = 2,
		ImobileText = 4,
		UnityAds = 8,
		Zucks = 16
	}

	/// <summary>出すASP</summary>
	[SerializeField]
	private AdInterstitialType interstitialtype = AdInterstitialType.Nend;

	/// <summary>Fiveの設定(レクタングルの枠)</summary>
	[SerializeField]
	private AdSettings.Five.AdFiveSettings five;

	/// <summary>広告が有効であればtrue(PlayerPrefsのadenableが"adon"、無ければ有効)</summary>
	public static bool IsAd { get; private set; }

	/// <summary>
	/// 外部リンクを開く前にtrueにすると、戻ってきた時のFullScreenAdShowを一度だけ出さない
	/// </summary>
	public static bool IsExclusion { get; set; }

	/// <summary>maioのリワード時に呼ぶ(このビルドにmaioは無いので呼ばれない)</summary>
	public System.Action OnMaioReward;

	/// <summary>今回のFullScreenAdShowを出さないならtrue</summary>
	private bool isexcluded;

	/// <summary>ASPを読み込んだらtrue</summary>
	private bool isinit;

	private bool isnend;
	private ImobileAdFullScreen imobile_normal;
	private ImobileAdFullScreen imobile_text;
	private ZucksAdInterstitial zucks;
	private List<FiveAdRectangle> five_rectans;

	/// <summary>
	/// 出すASP。除外中のFullScreenAdShowの後は何も持たない
	/// </summary>
	public AdInterstitialType InterstitialType
	{
		// Casting 0 gives an empty flag set, so every HasFlag check on the result is false while
		// excluded.
		get { return isexcluded ? (AdInterstitialType)0 : interstitialtype; }
	}

	/// <summary>初期化処理: 広告が有効ならフラグのASPを読み込む(一度だけ)</summary>
	public void Init()
	{
		// IsAd is refreshed on every call, even after the networks are loaded. Any stored value
		// other than adon disables ads.
		IsAd = PlayerPrefs.GetString("adenable", "adon") == "adon";
		// ASPの設定はAdManagerがインスペクタで持つ
		if (!IsAd || isinit || Singleton<AdManager>.Instance == null) return;
		// The flag is set before loading, so any later Init skips the loads. If AdManager is
		// missing, the flag stays false and a later Init can try again.
		isinit = true;

		UnityAdsUtility.Init();
		AdSetting setting = Singleton<AdManager>.Instance.GetAdSettings;

		if (interstitialtype.HasFlag(AdInterstitialType.Nend))
		{
			var info = setting.GetNendInfo.GetInterstitialInfo.GetOSInfo;
			NendAdInterstitial.Instance.Load(info.GetApiKey, info.GetSpotID.ToString());
			isnend = true;
		}
		if (interstitialtype.HasFlag(AdInterstitialType.Imobile))
		{
			imobile_normal = ImobileCreate(ImobileAdFullScreen.AdType.Interstitial, setting);
		}
		if (interstitialtype.HasFlag(AdInterstitialType.ImobileText))
		{
			imobile_text = ImobileCreate(ImobileAdFullScreen.AdType.TextPopup, setting);
		}
		if (interstitialtype.HasFlag(AdInterstitialType.Zucks))
		{
			zucks = new GameObject("ZucksInterstitial").AddComponent<ZucksAdInterstitial>();
			zucks.transform.parent = transform;
			zucks.Init(setting.GetZucksInfo.GetInterInfo);
		}
	}

	private ImobileAdFullScreen ImobileCreate(ImobileAdFullScreen.AdType type, AdSetting setting)
	{
		ImobileAdFullScreen fullscreen = new GameObject("Imobile" + type).AddComponent<ImobileAdFullScreen>();
		fullscreen.transform.parent = transform;
		fullscreen.SetSettings(type, setting.GetImobileInfo);
		return fullscreen;
	}

	/// <summary>
	/// 復帰時の全画面広告。ここでは除外を判定するだけで、広告は派生クラスがInterstitialTypeを見て出す
	/// </summary>
	public virtual void FullScreenAdShow()
	{
		// IsExclusion is read and cleared in one step, so one flag set before opening a link skips
		// exactly the next resume ad. With ads off, every call is skipped.
		isexcluded = IsExclusion || !IsAd;
		IsExclusion = false;
	}

	public void NendShow()
	{
		if (isnend) NendAdInterstitial.Instance.Show();
	}

	public void ImobileNormalShow()
	{
		if (imobile_normal != null) imobile_normal.Show();
	}

	public void ImobileTextPopupShow()
	{
		if (imobile_text != null) imobile_text.Show();
	}

	public void ZucksShow()
	{
		if (zucks != null) zucks.Show();
	}

	/// <summary>UnityAdsのリワード動画(終了時はSetUnityAdsEventFinishedの処理)</summary>
	public void UnityAdsShow()
	{
		UnityAdsUtility.UnityAdsShow_Rewarded();
	}

	public void SetUnityAdsEventFinished(System.Action finished)
	{
		UnityAdsUtility.SetUnityAdsEventFinished(finished);
	}

	/// <summary>おすすめアプリ(i-mobileのウォール)</summary>
	public void MoreAppShow()
	{
		if (Singleton<AdManager>.Instance != null) Singleton<AdManager>.Instance.ImobileWallShow();
	}

	/// <summary>動画広告を出し、見終わったらendactionを呼ぶ</summary>
	public void MovieShow(System.Action endaction)
	{
		// The finish callback is registered before the video is requested, so it is in place when
		// the video ends.
		SetUnityAdsEventFinished(endaction);
		UnityAdsShow();
	}

	/// <summary>Fiveのレクタングル: adtagの枠(空なら全部)を出す。枠ごとの広告は初めて出す時にその位置で作る</summary>
	public void FiveRectanShow(string adtag)
	{
		DebugEx.AdLog("AdInterstitial->FiveRectanShow " + adtag);
		List<AdSettings.Five.AdFiveSettings.RectanInfo> infos = five.GetRectansInfo;
		// The list is built once, one object per settings entry in the same order, so
		// five_rectans[i] matches infos[i]. Later calls reuse the list as built.
		if (five_rectans == null)
		{
			five_rectans = new List<FiveAdRectangle>();
			for (int i = 0; i < infos.Count; i++)
			{
				FiveAdRectangle rectan = new GameObject("FiveAdRectangle" + i.ToString("d2")).AddComponent<FiveAdRectangle>();
				rectan.transform.parent = transform;
				rectan.Init(infos[i].GetData.GetSlotID, (int)infos[i].GetPoint);
				five_rectans.Add(rectan);
			}
		}
		for (int i = 0; i < five_rectans.Count; i++)
		{
			// An empty or null tag matches every entry. Otherwise, only entries whose tag equals
			// adtag exactly are shown.
			if (infos[i].GetTag == adtag || string.IsNullOrEmpty(adtag)) five_rectans[i].Show();
		}
	}

	public void FiveRectanHide()
	{
		DebugEx.AdLog("AdInterstitial->FiveRectanHide");
		// Before any FiveRectanShow call there is nothing to hide.
		if (five_rectans == null) return;
		foreach (FiveAdRectangle rectan in five_rectans) rectan.Hide();
	}
}
