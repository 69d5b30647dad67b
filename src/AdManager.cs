/*
 * Builds, shows and hides banner, rectangle, icon and wall ads for several networks from one
 * singleton component. Init runs once. It decides from the system language and saved preferences
 * whether the domestic or the world ad keys apply, reads each network's settings from the
 * serialized AdSetting, and maps saved mode strings to the network chosen for the top banner,
 * bottom banner and rectangle. It then creates child GameObjects for each configured placement and
 * stores each one in a per-network, per-position dictionary keyed by its call tag or name. The
 * public show and hide methods switch on the chosen type and filter those dictionaries by tag; an
 * empty tag selects every entry. Placements tied to scene layout objects get their screen margins
 * computed through the ad camera before the ads are created, so those layout objects must already
 * sit under this component when Init runs.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;

using NendUnityPlugin.AD;
using NendUnityPlugin.Common;

using AdSettings.Nend;
using AdSettings.WebView;
using AdSettings.Imobile;
using AdSettings.Zucks;
using AdSettings.Admob;
using Ad.WebView;
using Ad.Imobile;
using Ad.Zucks;
using Ad.AutoShow;
using Ad.Admob;

using Ad.Extension;

/// <summary>
/// General advertising management
/// 広告全般の管理
/// </summary>
public class AdManager : Singleton<AdManager>
{
	/// <summary>ASPの設定管理</summary>
	[SerializeField]
	private AdSetting setting;

	/// <summary>広告描画用のカメラ</summary>
	[SerializeField]
	private Camera adcamera;

	/// <summary>テスト用設定</summary>
	[HideInInspector]
	[SerializeField]
	private AdAutoShowSetting autosetting;

	/// <summary>初期化済みであればtrue</summary>
	private bool isinit;

	/// <summary>Nend情報</summary>
	private AdNendSettings nenddata;

	/// <summary>WebView情報</summary>
	private AdWebViewSettings webviewdata;

	/// <summary>Zucks情報</summary>
	private AdZucksSettings zucksdata;

	/// <summary>Imobile情報</summary>
	private AdImobileSettings imobiledata;
	/// <summary>Imobileの専用ウォール</summary>
	private ImobileAdFullScreen wall;

	/// <summary>Admob情報</summary>
	private AdAdmobSettings admobdata;

	/// <summary>広告が有効であればtrue</summary>
	public static bool IsAd { get; private set; }

	/// <summary>開いている時に広告を生成するならtrue</summary>
	[HideInInspector]
	[SerializeField]
	private bool isadcreate = true;

	/// <summary>Nendトップバナーのインスタンス</summary>
	private Dictionary<string, NendAdBanner> ntbanners = new Dictionary<string, NendAdBanner>();
	/// <summary>Nendボトムバナーのインスタンス</summary>
	private Dictionary<string, NendAdBanner> nbbanners = new Dictionary<string, NendAdBanner>();
	/// <summary>Nendレクタングルのインスタンス</summary>
	private Dictionary<string, NendAdBanner> nend_rectangles = new Dictionary<string, NendAdBanner>();
	/// <summary>Nendアイコンのインスタンス</summary>
	private Dictionary<string, NendAdIcon> nend_icons = new Dictionary<string, NendAdIcon>();


	/// <summary>webviewトップバナーのインスタンス</summary>
	private Dictionary<string, AdWebViewBanner> wtbanners = new Dictionary<string, AdWebViewBanner>();
	/// <summary>webviewボトムバナーのインスタンス</summary>
	private Dictionary<string, AdWebViewBanner> wbbanners = new Dictionary<string, AdWebViewBanner>();
	/// <summary>webviewレクタングルのインスタンス</summary>
	private Dictionary<string, AdWebViewBanner> webview_rectangles = new Dictionary<string, AdWebViewBanner>();
	/// <summary>webviewアイコンのインスタンス</summary>
	private Dictionary<string, AdWebViewIcon> webview_icons = new Dictionary<string, AdWebViewIcon>();

	/// <summary>Zucksトップバナーのインスタンス</summary>
	private Dictionary<string, ZucksAdRelativeBanner> ztbanners = new Dictionary<string, ZucksAdRelativeBanner>();
	/// <summary>Zucksボトムバナーのインスタンス</summary>
	private Dictionary<string, ZucksAdRelativeBanner> zbbanners = new Dictionary<string, ZucksAdRelativeBanner>();
	/// <summary>Zucksレクタングルのインスタンス</summary>
	private Dictionary<string, ZucksAdRelativeBanner> zucks_rectangles = new Dictionary<string, ZucksAdRelativeBanner>();

	/// <summary>Imobileトップバナーのインスタンス</summary>
	private Dictionary<string, ImobileAdBanner> itbanners = new Dictionary<string, ImobileAdBanner>();
	/// <summary>Imobileボトムバナーのインスタンス</summary>
	private Dictionary<string, ImobileAdBanner> ibbanners = new Dictionary<string, ImobileAdBanner>();
	/// <summary>Imobileレクタングルのインスタンス</summary>
	private Dictionary<string, ImobileAdBanner> imobile_rectangles = new Dictionary<string, ImobileAdBanner>();

	/// <summary>Admobトップバナーのインスタンス</summary>
	private Dictionary<string, AdmobBanner> admob_tbanners = new Dictionary<string, AdmobBanner>();
	/// <summary>Admobボトムバナーのインスタンス</summary>
	private Dictionary<string, AdmobBanner> admob_bbanners = new Dictionary<string, AdmobBanner>();
	/// <summary>Admobレクタングルのインスタンス</summary>
	private Dictionary<string, AdmobBanner> admob_rectans = new Dictionary<string, AdmobBanner>();

	/// <summary>操作される広告設定</summary>
	public AdSetting GetAdSettings{ get { return setting; } }
	/// <summary>広告描写用カメラ</summary>
	public Camera AdCamera{ get { return adcamera; } }
	/// <summary>トップ広告の種類</summary>
	public AdType.AdBannerType TopBannerType{ get; private set; }
	/// <summary>ボトム広告の種類</summary>
	public AdType.AdBannerType BottomBannerType{ get; private set; }
	/// <summary>レクタングル広告の種類</summary>
	public AdType.AdRectangleType RectangleType{ get; private set; }
	/// <summary>アイコン広告の種類</summary>
	public AdType.AdIconType IconType{ get; private set; }
	/// <summary>ワールド広告表示フラグ</summary>
	public static bool IsJapan{ get; private set; }

	/// <summary>ウォール広告の種類</summary>
	public AdType.AdWallType WallType{ get; private set; }

	/// <summary>初期化処理</summary>
	public void Init()
	{
		// Init does its work only once: _Init sets isinit to true first, so every later call
		// returns without re-reading preferences or creating ads again.
		if (!isinit)
		{
			// IsJapan starts as true only when the device language is Japanese, and AdSettingLoad
			// uses it to choose between the plain keys and the world_ prefixed keys.
			IsJapan = Application.systemLanguage == SystemLanguage.Japanese;
			// A saved worldisad value of off forces the domestic keys even on a non-Japanese
			// device; any other value leaves the language result in place, and so does no saved
			// value, since the default is on.
			if (PlayerPrefs.GetString("worldisad", "on") == "off")
			{
				IsJapan = true;
			}
			// _Init must run after IsJapan is settled, because AdSettingLoad inside it branches on
			// that flag.
			_Init();
		}
	}

	/// <summary>広告設定のロード</summary>
	private void AdSettingLoad()
	{
		{
			// トップバナー広告フォーマット選択
			string bannermode = string.Empty;
			// Each of the three blocks reads one placement's network mode string; on a world
			// device the key is prefixed with world_, and when nothing is saved the mode defaults
			// to nend.
			if (!IsJapan)
			{
				bannermode = PlayerPrefs.GetString("world_top_bannermode", "nend");
			}
			else
			{
				bannermode = PlayerPrefs.GetString("top_bannermode", "nend");
			}
			// BannerTypeCheck turns the string into an enum value, so a saved value such as five,
			// which only rectangles accept, falls back to Nend here.
			TopBannerType = BannerTypeCheck(bannermode);
			Log("TopBannerType---------->" + TopBannerType);
		}
		{
			// ボトムバナー 広告フォーマット選択
			string bannermode = string.Empty;
			if (!IsJapan)
			{
				bannermode = PlayerPrefs.GetString("world_bottom_bannermode", "nend");
			}
			else
			{
				bannermode = PlayerPrefs.GetString("bottom_bannermode", "nend");
			}
			// The bottom banner is chosen independently of the top one, so the two can come from
			// different networks, for example zucks on top and admob at the bottom.
			BottomBannerType = BannerTypeCheck(bannermode);
			Log("BottomBannerType---------->" + BottomBannerType);
		}
		{
			// レクタングル広告フォーマット選択
			string rectanglemode = string.Empty;
			if (!IsJapan)
			{
				rectanglemode = PlayerPrefs.GetString("world_rectanglemode", "nend");
			}
			else
			{
				rectanglemode = PlayerPrefs.GetString("rectanglemode", "nend");
			}
			// Unlike the banner blocks, the rectangle check writes RectangleType itself instead of
			// returning a value.
			RectangleTypeCheck(rectanglemode);
		}
	}

	/// <summary>
	/// Creates the banner and rectangle ad objects for the currently selected types; both switches
	/// only read the type properties, so those must already be set.
	/// </summary>
	public void BannerTypeCreate()
	{
		BannerSwitch();
		RectangleSwitch();
	}

	/// <summary>settingから広告データをロード</summary>
	private void ASPSettingLoad()
	{
		// The five per-network settings objects are cached from the serialized AdSetting; every
		// init and create method below reads these fields, so this must run before any of them.
		nenddata = GetAdSettings.GetNendInfo;
		imobiledata = GetAdSettings.GetImobileInfo;
		webviewdata = GetAdSettings.GetWebViewInfo;
		zucksdata = GetAdSettings.GetZucksInfo;
		admobdata = GetAdSettings.GetAdmobInfo;
	}

	/// <summary>設定を基に広告の初期化を行う</summary>
	private void AdInit()
	{
		// Banners and the rectangle are built first, then at most one icon network and the Imobile
		// wall; IconType and WallType are read as they stand here, and an icon type other than
		// Nend or WebView creates no icons.
		BannerTypeCreate();
		if (IconType == AdType.AdIconType.Nend) NendIconInit();
		else if (IconType == AdType.AdIconType.WebView) WebViewIconInit();
		if (WallType == AdType.AdWallType.Imobile) ImobileWallInit();
	}

	/// <summary>
	/// Builds top and bottom banners separately; each network's init gets only the TOP or the
	/// BOTTOM flag, so it fills just the matching dictionary. A type with no case here creates
	/// nothing for that position.
	/// </summary>
	protected virtual void BannerSwitch()
	{
		switch (TopBannerType)
		{
			case AdType.AdBannerType.Nend:
				NendBannerInit(AdType.BannerPoint.TOP);
				break;
			case AdType.AdBannerType.WebView:
				WebViewBannerInit(AdType.BannerPoint.TOP);
				break;
			case AdType.AdBannerType.Imobile:
				ImobileBannerInit(AdType.BannerPoint.TOP);
				break;
			case AdType.AdBannerType.Zucks:
				ZucksBannerInit(AdType.BannerPoint.TOP);
				break;
			case AdType.AdBannerType.Admob:
				AdmobBannerInit(AdType.BannerPoint.TOP);
				break;
		}

		switch (BottomBannerType)
		{
			case AdType.AdBannerType.Nend:
				NendBannerInit(AdType.BannerPoint.BOTTOM);
				break;
			case AdType.AdBannerType.WebView:
				WebViewBannerInit(AdType.BannerPoint.BOTTOM);
				break;
			case AdType.AdBannerType.Imobile:
				ImobileBannerInit(AdType.BannerPoint.BOTTOM);
				break;
			case AdType.AdBannerType.Zucks:
				ZucksBannerInit(AdType.BannerPoint.BOTTOM);
				break;
			case AdType.AdBannerType.Admob:
				AdmobBannerInit(AdType.BannerPoint.BOTTOM);
				break;
		}
	}

	/// <summary>
	/// Exactly one network's rectangles are created; Five has no case here, so choosing it creates
	/// nothing, and its display is forwarded to AdInterstitial in RectangleShow.
	/// </summary>
	private void RectangleSwitch()
	{
		switch (RectangleType)
		{
			case AdType.AdRectangleType.Nend:
				NendRectangleInit();
				break;
			case AdType.AdRectangleType.WebView:
				WebViewRectangleInit();
				break;
			case AdType.AdRectangleType.Imobile:
				ImobileRectangleInit();
				break;
			case AdType.AdRectangleType.Zucks:
				ZucksRectangleInit();
				break;
			case AdType.AdRectangleType.Admob:
				AdmobRectangleInit();
				break;
		}
	}
	

	/// <summary>広告の種類がなにかをチェック</summary>
	/// <param name="bannermode">広告の種類</param>
	private AdType.AdBannerType BannerTypeCheck(string bannermode)
	{
		// Nend is both the starting value and the default case, so any unrecognised or empty
		// string yields Nend.
		AdType.AdBannerType bannertype = AdType.AdBannerType.Nend;
		switch (bannermode)
		{
			case "nend":
				bannertype = AdType.AdBannerType.Nend;
				break;
			case "webview":
				bannertype = AdType.AdBannerType.WebView;
				break;
			case "imobile":
				bannertype = AdType.AdBannerType.Imobile;
				break;
			case "zucks":
				bannertype = AdType.AdBannerType.Zucks;
				break;
			case "admob":
				bannertype = AdType.AdBannerType.Admob;
				break;
			default:
				bannertype = AdType.AdBannerType.Nend;
				break;
		}

		return bannertype;
	}

	/// <summary>広告の種類がなにかをチェック</summary>
	/// <param name="rectanglemode">広告の種類</param>
	private void RectangleTypeCheck(string rectanglemode)
	{
		// Recognises the same five network names as BannerTypeCheck plus five, and falls back to
		// Nend for anything else.
		switch (rectanglemode)
		{
			case "nend":
				RectangleType = AdType.AdRectangleType.Nend;
				break;
			case "webview":
				RectangleType = AdType.AdRectangleType.WebView;
				break;
			case "imobile":
				RectangleType = AdType.AdRectangleType.Imobile;
				break;
			case "zucks":
				RectangleType = AdType.AdRectangleType.Zucks;
				break;
			case "admob":
				RectangleType = AdType.AdRectangleType.Admob;
				break;
			case "five":
				RectangleType = AdType.AdRectangleType.Five;
				break;
			default:
				RectangleType = AdType.AdRectangleType.Nend;
				break;
		}
		Log("RectangleType->" + RectangleType);
	}

	/// <summary>広告の種類がなにかをチェック</summary>
	/// <param name="iconmode">広告の種類</param>
	private void IconTypeCheck(string iconmode)
	{
		// Unlike the other checks, an unknown icon mode falls back to WebView, and imobile maps to
		// a type that AdInit and IconShow neither create nor show.
		switch (iconmode)
		{
			case "nend":
				IconType = AdType.AdIconType.Nend;
				break;
			case "webview":
				IconType = AdType.AdIconType.WebView;
				break;
			case "imobile":
				IconType = AdType.AdIconType.Imobile;
				break;
			default:
				IconType = AdType.AdIconType.WebView;
				break;
		}
	}

	/// <summary>全画面用の広告の種類がなにかをチェック</summary>
	/// <param name="wallmode">広告の種類</param>
	private void WallTypeCheck(string wallmode)
	{
		// Any mode other than unityads, including an empty string, selects the Imobile wall.
		switch (wallmode)
		{
			case "imobile":
				WallType = AdType.AdWallType.Imobile;
				break;
			case "unityads":
				WallType = AdType.AdWallType.UnityAds;
				break;
			default:
				WallType = AdType.AdWallType.Imobile;
				break;
		}
	}


	#region バナー 呼び出し

	/// <summary>
	/// The top switch and the bottom switch each call one network's show method, and each of those
	/// walks both the top and the bottom dictionaries of its network. With top nend and bottom
	/// admob, for example, NendBannerShow and AdmobBannerShow both run, and each shows only its own
	/// network's banners.
	/// </summary>
	public virtual void BannerShow(string tag = "")
	{
		switch (TopBannerType)
		{
			case AdType.AdBannerType.Nend:
				NendBannerShow(tag);
				break;
			case AdType.AdBannerType.WebView:
				WebViewBannerShow(tag);
				break;
			case AdType.AdBannerType.Imobile:
				ImobileBannerShow(tag);
				break;
			case AdType.AdBannerType.Zucks:
				ZucksBannerShow(tag);
				break;
			case AdType.AdBannerType.Admob:
				AdmobBannerShow(tag);
				break;
		}

		// When both positions use the same network, this second call repeats the same show on the
		// same banners.
		switch (BottomBannerType)
		{
			case AdType.AdBannerType.Nend:
				NendBannerShow(tag);
				break;
			case AdType.AdBannerType.WebView:
				WebViewBannerShow(tag);
				break;
			case AdType.AdBannerType.Imobile:
				ImobileBannerShow(tag);
				break;
			case AdType.AdBannerType.Zucks:
				ZucksBannerShow(tag);
				break;
			case AdType.AdBannerType.Admob:
				AdmobBannerShow(tag);
				break;
		}
	}

	/// <summary>
	/// Mirrors BannerShow but hides; the tag filter works the same way, so an empty tag hides every
	/// banner of the selected networks.
	/// </summary>
	public virtual void BannerHide(string tag = "")
	{
		switch (TopBannerType)
		{
			case AdType.AdBannerType.Nend:
				NendBannerHide(tag);
				break;
			case AdType.AdBannerType.WebView:
				WebViewBannerHide(tag);
				break;
			case AdType.AdBannerType.Imobile:
				ImobileBannerHide(tag);
				break;
			case AdType.AdBannerType.Zucks:
				ZucksBannerHide(tag);
				break;
			case AdType.AdBannerType.Admob:
				AdmobBannerHide(tag);
				break;
		}

		switch (BottomBannerType)
		{
			case AdType.AdBannerType.Nend:
				NendBannerHide(tag);
				break;
			case AdType.AdBannerType.WebView:
				WebViewBannerHide(tag);
				break;
			case AdType.AdBannerType.Imobile:
				ImobileBannerHide(tag);
				break;
			case AdType.AdBannerType.Zucks:
				ZucksBannerHide(tag);
				break;
			case AdType.AdBannerType.Admob:
				AdmobBannerHide(tag);
				break;
		}
	}

	/// <summary>
	/// Five rectangles are not held by this class; their display is forwarded to AdInterstitial
	/// with the tag passed through as the placement name.
	/// </summary>
	public virtual void RectangleShow(string tag = "")
	{
		switch (RectangleType)
		{
			case AdType.AdRectangleType.Nend:
				NendRectangleShow(tag);
				break;
			case AdType.AdRectangleType.WebView:
				WebViewRectangleShow(tag);
				break;
			case AdType.AdRectangleType.Imobile:
				ImobileRectangleShow(tag);
				break;
			case AdType.AdRectangleType.Zucks:
				ZucksRectangleShow(tag);
				break;
			case AdType.AdRectangleType.Admob:
				AdmobRectangleShow(tag);
				break;
			case AdType.AdRectangleType.Five:
				FiveRectanShow(tag);
				break;
		}
	}

	public virtual void RectangleHide(string tag = "")
	{
		switch (RectangleType)
		{
			case AdType.AdRectangleType.Nend:
				NendRectangleHide(tag);
				break;
			case AdType.AdRectangleType.WebView:
				WebViewRectangleHide(tag);
				break;
			case AdType.AdRectangleType.Imobile:
				ImobileRectangleHide(tag);
				break;
			case AdType.AdRectangleType.Zucks:
				ZucksRectangleHide(tag);
				break;
			case AdType.AdRectangleType.Admob:
				AdmobRectangleHide(tag);
				break;
			// The Five hide call takes no tag, so it hides whatever tag was given here.
			case AdType.AdRectangleType.Five:
				FiveRectanHide();
				break;
		}
	}

	/// <summary>アイコン広告の表示</summary>
	/// <param name="tag">呼び出し元</param>
	public virtual void IconShow(params string[] tag)
	{
		// With no tags, the parameterless call passes the empty default and shows every icon of
		// the network. With tags, each one is shown in turn, so IconShow("a", "b") shows the icons
		// registered under a and under b.
		if (IconType == AdType.AdIconType.Nend)
		{
			if (tag.Length == 0) NendIconShow();
			for (int i = 0; i < tag.Length; i++)
			{
				NendIconShow(tag[i]);
			}
		}
		else if (IconType == AdType.AdIconType.WebView)
		{
			if (tag.Length == 0) WebViewIconShow();
			for (int i = 0; i < tag.Length; i++)
			{
				WebViewIconShow(tag[i]);
			}
		}
	}

	/// <summary>アイコン広告の非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public virtual void IconHide(params string[] tag)
	{
		// Same dispatch as IconShow; any IconType other than Nend or WebView makes this do
		// nothing.
		if (IconType == AdType.AdIconType.Nend)
		{
			if (tag.Length == 0) NendIconHide();
			for (int i = 0; i < tag.Length; i++)
			{
				NendIconHide(tag[i]);
			}
		}
		else if (IconType == AdType.AdIconType.WebView)
		{
			if (tag.Length == 0) WebViewIconHide();
			for (int i = 0; i < tag.Length; i++)
			{
				WebViewIconHide(tag[i]);
			}
		}
	}

	#endregion


	#region インタースティシャル呼び出し

	/// <summary>
	/// Delegates to the AdInterstitial singleton; when no instance exists the call does nothing.
	/// </summary>
	public virtual void MoreAppShow()
	{
		Log("AdManager->MoreAppShow");
		if (Singleton<AdInterstitial>.Instance != null) Singleton<AdInterstitial>.Instance.MoreAppShow();
	}

	/// <summary>
	/// If the AdInterstitial instance is missing, nothing is shown and endaction is never invoked
	/// here, so callers that wait on it need their own fallback.
	/// </summary>
	public virtual void MovieShow(System.Action endaction)
	{
		if (Singleton<AdInterstitial>.Instance != null) Singleton<AdInterstitial>.Instance.MovieShow(endaction);
	}

	#endregion

	#region Init

	/// <summary>初期化処理</summary>
	private void _Init()
	{
		// The flag is set before any loading, so Init's guard still holds if a later step throws.
		isinit = true;

		// Ads count as enabled unless adenable has been saved with a value other than adon; a
		// missing key reads as adon.
		IsAd = PlayerPrefs.GetString("adenable", "adon") == "adon";

		Log("IsAd---->" + IsAd);
		ASPSettingLoad();
		// Order matters: ASPSettingLoad fills the settings fields the init methods use, and
		// AdSettingLoad sets the type properties AdInit switches on.
		AdSettingLoad();

		// When ads are disabled, the method still builds Nend banners and rectangles through
		// NendAdInit and then returns, skipping icons, the wall and the isadcreate check.
		if (!IsAd)
		{
			if (IsJapan)
			{
				NendAdInit();
			}
			else
			{
				NendAdInit();
			}
			return;
		}
				
		// isadcreate is serialized and hidden in the inspector; when it is false and ads are
		// enabled, no ad objects are created here, and BannerTypeCreate can build them later.
		if (isadcreate)
		{
			AdInit();
		}
	}

	#endregion

	#region Nendバナー広告

	/// <summary>Nend広告を初期化して表示する(切り替え時利用)</summary>
	private void NendAdInit()
	{
		// All three placement types are forced to Nend, so later show and hide calls find the Nend
		// dictionaries that are filled here.
		TopBannerType = AdType.AdBannerType.Nend;
		BottomBannerType = AdType.AdBannerType.Nend;
		RectangleType = AdType.AdRectangleType.Nend;
		isadcreate = true;

		// ALL is passed so that both the TOP and the BOTTOM flag tests in NendBannerInit succeed
		// and both dictionaries are filled.
		NendBannerInit(AdType.BannerPoint.ALL);

		NendRectangleInit();
	}

	/// <summary>Nendバナー削除処理</summary>
	private void NendBannerDestroy()
	{

		// Each dictionary is copied to a list, its GameObjects are destroyed, and then it is
		// cleared, so the next init starts from empty dictionaries and its ContainsKey guard sees
		// no stale entries.
		var topbanners = ntbanners.ToList();
		for (int i = 0; i < topbanners.Count; i++)
		{
			Destroy(topbanners[i].Value.gameObject);
		}
		ntbanners.Clear();

		var bottombanners = nbbanners.ToList();
		for (int i = 0; i < bottombanners.Count; i++)
		{
			Destroy(bottombanners[i].Value.gameObject);
		}
		nbbanners.Clear();

		var rectangles = nend_rectangles.ToList();
		for (int i = 0; i < rectangles.Count; i++)
		{
			Destroy(rectangles[i].Value.gameObject);
		}
		nend_rectangles.Clear();

	}

	/// <summary>NendのバナーをInitする</summary>
	protected void NendBannerInit(AdType.BannerPoint point)
	{
		// HasFlag lets one call build either position or both, depending on which flags are set in
		// point.
		if (point.HasFlag(AdType.BannerPoint.TOP))
		{
			NendBannerInit("NendTopBanner", nenddata.GetTopBannerInfo, ntbanners);
		}

		if (point.HasFlag(AdType.BannerPoint.BOTTOM))
		{
			NendBannerInit("NendBottomBanner", nenddata.GetBottomBannerInfo, nbbanners);
		}
	}

	/// <summary>Nendバナー初期化</summary>
	/// <param name="label">オブジェクト名</param>
	/// <param name="banners">情報</param>
	/// <param name="nendbanners">登録ディクショナリー</param>
	private void NendBannerInit(string label, List<AdNendSettings.AdBannerInfo> banners, Dictionary<string, NendAdBanner> nendbanners)
	{
		// An empty list creates nothing and skips the log.
		if (banners.Count > 0)
		{
			for(int i = 0; i < banners.Count; i++)
			{
				// Each entry gets its own child GameObject named with a two-digit index, such as
				// NendTopBanner03 for the fourth entry, parented under this component at the world
				// origin.
				NendAdBanner banner = new GameObject().AddComponent<NendAdBanner>();
				banner.name = AdExtensions.StringBuild(label, i.ToString("d2"));
				banner.transform.parent = transform;
				banner.transform.position = Vector3.zero;
				banner.SetSettings(banners[i]);

				// All five Nend events go to the shared banner handlers below; these only log,
				// except a click, which also sets AdInterstitial.IsExclusion.
				banner.AdLoaded += this.OnFinishLoadBannerAd;
				banner.AdReceived += this.OnReceiveBannerAd;
				banner.AdFailedToReceive += this.OnFailToReceiveBannerAd;
				banner.AdClicked += this.OnClickBannerAd;
				banner.AdBacked += this.OnDismissScreen;

				// When two entries share a call tag, both objects are created but only the first
				// is registered, so the second cannot be shown, hidden or destroyed through this
				// class.
				if (!nendbanners.ContainsKey(banners[i].GetCallTag))
				{
					nendbanners.Add(banners[i].GetCallTag, banner);
				}
			}
			Log("Nend------->" + label + " _Init/" + nendbanners.Count);
		}
	}

	/// <summary>
	/// These handlers are subscribed for every Nend banner, so the only thing telling one banner
	/// from another here is sender.
	/// </summary>
	public void OnFinishLoadBannerAd(object sender, System.EventArgs args){
	 	Log("バナー広告のロードが完了しました。");
	}
	public void OnClickBannerAd(object sender, System.EventArgs args){
	 	Log("バナー広告がクリックされました。");
		// Setting this static flag on a click is the only side effect of the banner handlers;
		// every other handler here only writes to the log.
		AdInterstitial.IsExclusion = true;
	}
	public void OnReceiveBannerAd(object sender, System.EventArgs args){
	 	Log("バナー広告の受信に成功しました。");
	}
	/// <summary>
	/// A failure is logged as a warning with the message from NendAdErrorEventArgs; no retry and no
	/// switch to another network happens here.
	/// </summary>
	public void OnFailToReceiveBannerAd(object sender, NendAdErrorEventArgs args){
	 	LogWarning("バナー広告の受信に失敗しました。エラーメッセージ: " + args.Message);
	}
	public void OnDismissScreen(object sender, System.EventArgs args){
	 	Log("バナー広告が画面上に復帰しました。");
	}

	#endregion

	#region レクタングル

	/// <summary>レクタングル広告の初期化</summary>
	private void NendRectangleInit()
	{
		// Margins are recomputed only for entries whose gravity value is at least 64, whose size
		// is 300x250 and whose call tag matches a layout object; every other entry keeps the
		// margins already in its settings.
		List<AdNendSettings.AdBannerInfo> rectangles = nenddata.GetRectanInfo;
		if (rectangles.Count > 0)
		{
			Transform t = transform;	//root
			for(int i = 0; i < rectangles.Count; i++)
			{
				if (rectangles[i].GetBitGravity >= 64)	//Rectからのデータか
				{
					// Only direct children of this component are searched, in name order; each
					// match overwrites the margin, so the last matching child by name decides the
					// final value.
					foreach(Transform current in t.Cast<Transform>().OrderBy(t2 => t2.name))
					{
						AdRectBase hit = current.GetComponent<AdRectBase>();
						if (hit != null)
						{
							List<AdRectBaseoObj> target = hit.BaseObjList;
							if (hit.GetTag == rectangles[i].GetCallTag && rectangles[i].GetBannerSize == AdNendSettings.BannerSize.SIZE_300x250)
							{
								for(int l = 0; l < target.Count; l++)
								{
									// VertexUpdate runs before GetSize is read and VertexDisable
									// runs after it, so the bounds reflect the current layout and
									// the placeholder is turned off once measured.
									target[l].VertexUpdate();
									Bounds bound = target[l].GetSize;
	
									// Each edge is projected on its own with the other coordinates
									// at zero, then turned into a distance from the matching
									// screen edge. On a 1080x1920 screen, bounds projecting to x
									// 90 and 990 and to y 400 and 650 give left 90, right
									// 1080-990=90, top 1920-650=1270 and bottom 400.
									int left = (int)AdCamera.WorldToScreenPoint(Vector3.right * bound.min.x).x;
									int top = Screen.height - (int)AdCamera.WorldToScreenPoint(Vector3.up * bound.max.y).y;
									int right = Screen.width - (int)AdCamera.WorldToScreenPoint(Vector3.right * bound.max.x).x;
									int bottom = (int)AdCamera.WorldToScreenPoint(Vector3.up * bound.min.y).y;
	
									target[l].VertexDisable();
	
									// The margin is written into the shared settings object, and
									// NendRectangleCreate rereads the same list, so it picks the
									// margin up; because of the loop over target, the last layout
									// object's bounds win.
									rectangles[i].GetMargin.left = left;
									rectangles[i].GetMargin.top = top;
									rectangles[i].GetMargin.right = right;
									rectangles[i].GetMargin.bottom = bottom;
								}
							}
						}
					}
				}
			}

			// Creation runs only after every margin has been computed, and only when the list is
			// non-empty.
			NendRectangleCreate();
		}
	}

	/// <summary>Nendレクタングルの生成</summary>
	private void NendRectangleCreate()
	{
		List<AdNendSettings.AdBannerInfo> rectangles = nenddata.GetRectanInfo;
		for(int i = 0; i < rectangles.Count; i++)
		{
			// Same pattern as the banner init: one child object per entry, named NendAdRectangle
			// with a two-digit index and registered under its call tag unless that tag is already
			// present.
			NendAdBanner rectangle = new GameObject().AddComponent<NendAdBanner>();
			rectangle.name = AdExtensions.StringBuild("NendAdRectangle", i.ToString("d2"));
			rectangle.transform.parent = transform;
			rectangle.transform.position = Vector3.zero;
			rectangle.SetSettings(rectangles[i]);

			// Rectangle events have their own handlers, which mirror the banner ones, including
			// setting AdInterstitial.IsExclusion on a click.
			rectangle.AdLoaded += this.OnFinishLoadRectangleAd;
			rectangle.AdReceived += this.OnReceiveRectangleAd;
			rectangle.AdFailedToReceive += this.OnFailToReceiveRectangleAd;
			rectangle.AdClicked += this.OnClickRectangleAd;
			rectangle.AdBacked += this.OnRectangleDismissScreen;

			if (!nend_rectangles.ContainsKey(rectangles[i].GetCallTag))
			{
				nend_rectangles.Add(rectangles[i].GetCallTag, rectangle);
			}
		}

		Log("Nend------->Rectangle Init/" + nend_rectangles.Count);
	}

	public void OnFinishLoadRectangleAd(object sender, System.EventArgs args){
	 	Log("レクタングル広告のロードが完了しました。");
	}
	public void OnClickRectangleAd(object sender, System.EventArgs args){
	 	Log("レクタングル広告がクリックされました。");
		AdInterstitial.IsExclusion = true;
	}
	public void OnReceiveRectangleAd(object sender, System.EventArgs args){
	 	Log("レクタングル広告の受信に成功しました。");
	}
	public void OnFailToReceiveRectangleAd(object sender, NendAdErrorEventArgs args){
	 	LogWarning("レクタングル広告の受信に失敗しました。エラーメッセージ: " + args.Message);
	}
	public void OnRectangleDismissScreen(object sender, System.EventArgs args){
	 	Log("レクタングル広告が画面上に復帰しました。");
	}

	#endregion

	#region NendBanner 操作

	/// <summary>Nendバナー広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void NendBannerShow(string tag = "")
	{
		// An entry is shown when its key equals tag or when tag is null or empty; a tag found in
		// neither dictionary shows nothing.
		foreach(var key in ntbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
		// Both the top and the bottom Nend dictionaries are checked, so a tag used in either one
		// matches.
		foreach(var key in nbbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}

	/// <summary>Nendバナー広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void NendBannerHide(string tag = "")
	{
		foreach(var key in ntbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
		foreach(var key in nbbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}

	/// <summary>Nendレクタングル広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void NendRectangleShow(string tag = "")
	{
		foreach(var key in nend_rectangles)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}
	/// <summary>Nendレクタングル広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void NendRectangleHide(string tag = "")
	{
		foreach(var key in nend_rectangles)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}
	#endregion

	#region NendIcon広告

	private void NendIconInit()
	{
		// Icon setup stops early when there are no icon entries or when the first entry has no
		// icon slots, as NendIconCheck decides.
		List<AdNendSettings.AdIconInfo> icons = nenddata.GetIconInfo;
		if (!NendIconCheck(icons)) return;

		// DpiRatio scales every screen coordinate below, so the Nend icon margins and size are in
		// scaled units, not raw pixels.
		float ratio = DeviceInfo.DpiRatio;
		
		Transform t = transform;	//root
		if (icons.Count > 0)
		{
			for(int i = 0; i < icons.Count; i++)
			{
				foreach(Transform current in t.Cast<Transform>().OrderBy(t2 => t2.name))
				{
					AdRectBase hit = current.GetComponent<AdRectBase>();
					if (hit != null)
					{
						List<AdRectBaseoObj> target = hit.BaseObjList;
						if (hit.GetTag == icons[i].GetCallTag)
						{
							// Each entry lays out at most six icon slots, and never more than it
							// has slots or than the layout object has placeholders; with 8 slots
							// and 4 placeholders, for example, only slots 0 to 3 get margins.
							for(int l = 0; l < icons[i].GetIcons.Count && l < target.Count && l < 6; l++)
							{
								target[l].VertexUpdate();
								Bounds bound = target[l].GetSize;

								// Unlike the rectangle code, right and bottom here are scaled raw
								// screen coordinates, not distances from the right and bottom
								// edges. With left at x 100, right at x 300 and a ratio of 0.5,
								// left is 50, right is 150 and the icon size becomes 100.
								float left = (int)AdCamera.WorldToScreenPoint(Vector3.right * bound.min.x).x * ratio;
								float top = (Screen.height - (int)AdCamera.WorldToScreenPoint(Vector3.up * bound.max.y).y) * ratio;
								float right = (int)AdCamera.WorldToScreenPoint(Vector3.right * bound.max.x).x * ratio;
								float bottom = (int)AdCamera.WorldToScreenPoint(Vector3.up * bound.min.y).y * ratio;

								target[l].VertexDisable();

								icons[i].GetIcons[l].GetMargin.left = left;
								icons[i].GetIcons[l].GetMargin.top = top;
								icons[i].GetIcons[l].GetMargin.right = right;
								icons[i].GetIcons[l].GetMargin.bottom = bottom;
								// The icon size is the scaled width, truncated to an int.
								icons[i].GetIcons[l].SetSize = (int)(right - left);
							}
						}
					}
				}
			}
			// NendIconCreate rereads the same icon list, so the margins and sizes written above
			// carry into the created icons.
			NendIconCreate();
		}
	}

	/// <summary>Nendアイコンの生成</summary>
	private void NendIconCreate()
	{
		List<AdNendSettings.AdIconInfo> icons = nenddata.GetIconInfo;
		for(int i = 0; i < icons.Count; i++)
		{
			// Each icon entry becomes one NendAdIcon child; entries that share a call tag are all
			// created, but only the first is kept in nend_icons.
			NendAdIcon icon = new GameObject().AddComponent<NendAdIcon>();
			icon.name = AdExtensions.StringBuild("NendAdIcon", i.ToString("d2"));
			icon.transform.parent = transform;
			icon.transform.position = Vector3.zero;
			icon.SetSettings(icons[i]);

			if (!nend_icons.ContainsKey(icons[i].GetCallTag))
			{
				nend_icons.Add(icons[i].GetCallTag, icon);
			}
			icon.AdLoaded += this.OnFinishLoadIconAd;
			icon.AdLoaded += this.OnFinishLoadIconAd;
			icon.AdReceived += this.OnReceiveIconAd;
			icon.AdFailedToReceive += this.OnFailToReceiveIconAd;
			icon.AdClicked += this.OnClickIconAd;
		}
		Log("Nend------->Icon Init/" + nend_icons.Count);
	}

	public void OnFinishLoadIconAd(object sender, System.EventArgs args){
	 	Log("アイコン広告のロードが完了しました。");
	}
	/// <summary>
	/// Icon clicks only log; unlike banner and rectangle clicks, they do not set
	/// AdInterstitial.IsExclusion.
	/// </summary>
	public void OnClickIconAd(object sender, System.EventArgs args){
	 	Log("アイコン広告がクリックされました。");
	}
	public void OnReceiveIconAd(object sender, System.EventArgs args){
	 	Log("アイコン広告の受信に成功しました。");
	}
	public void OnFailToReceiveIconAd(object sender, NendAdErrorEventArgs args){
	 	LogWarning("アイコン広告の受信に失敗しました。エラーメッセージ: " + args.Message);
	}


	/// <summary>
	/// Returns false silently for an empty list, and with a warning when the first entry has no
	/// icon slots; only the first entry is checked, so later empty entries pass.
	/// </summary>
	private bool NendIconCheck(List<AdNendSettings.AdIconInfo> icons)
	{
		if (icons.Count == 0) return false;
		if (icons[0].GetIcons.Count  == 0)
		{
			LogWarning("AdManager------->Nendアイコンのパラメータで不足しているデータがあります！");
			return false;
		}
		return true;
	}

	/// <summary>Nendアイコン広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	private void NendIconShow(string tag = "")
	{
		foreach(var key in nend_icons)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}

	/// <summary>Nendアイコン広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	private void NendIconHide(string tag = "")
	{
		foreach(var key in nend_icons)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}

	#endregion;

	#region WebViewBanner広告

	/// <summary>WebViewバナー削除処理</summary>
	private void WebviewBannerDestroy()
	{
		// Same teardown as the Nend version: each tracked object is destroyed, then its dictionary
		// is emptied.
		var topbanners = wtbanners.ToList();
		for (int i = 0; i < topbanners.Count; i++)
		{
			Destroy(topbanners[i].Value.gameObject);
		}
		wtbanners.Clear();
		var bottombanners = wbbanners.ToList();
		for (int i = 0; i < bottombanners.Count; i++)
		{
			Destroy(bottombanners[i].Value.gameObject);
		}
		wbbanners.Clear();
		var rectangles = webview_rectangles.ToList();
		for (int i = 0; i < rectangles.Count; i++)
		{
			Destroy(rectangles[i].Value.gameObject);
		}
		webview_rectangles.Clear();
	}

	/// <summary>WebViewのバナーをInitする</summary>
	protected void WebViewBannerInit(AdType.BannerPoint point)
	{
		// WebView banners are keyed by their name field rather than by a call tag.
		if (point.HasFlag(AdType.BannerPoint.TOP))
		{
			WebViewBannerInit("WebTopBanner", webviewdata.GetTopBannerInfo, wtbanners);
		}

		if (point.HasFlag(AdType.BannerPoint.BOTTOM))
		{
			WebViewBannerInit("WebBottomBanner", webviewdata.GetBottomBannerInfo, wbbanners);
		}
	}

	/// <summary>
	/// Creates on demand only the WebView banners whose name equals adtag, named "webview_top" or
	/// "webview_bottom". If the name is already registered, the new object is built but not tracked.
	/// </summary>
	public void WebviewCreate(string adtag)
	{
		// Every entry whose name equals adtag is created, first from the top list and then from
		// the bottom list, so a name present in both lists yields a top banner and a bottom
		// banner.
		List<AdWebViewSettings.BannerInfo> topbanners = webviewdata.GetTopBannerInfo;
		if (topbanners.Count > 0)
		{
			for(int i = 0; i < topbanners.Count; i++)
			{
				var banner = topbanners[i];
				if (banner.name == adtag)
				{
					GameObject obj = new GameObject();
					// The object name uses the entry's index in the full list, so creating the
					// third entry gives webview_top02.
					obj.name = AdExtensions.StringBuild("webview_top", i.ToString("d2"));
					obj.transform.parent = transform;
					obj.transform.position = Vector3.zero;
					AdWebViewBanner webbanner = obj.AddComponent<AdWebViewBanner>();
					webbanner.BannerInit(banner);
					if (!wtbanners.ContainsKey(banner.name))
					{
						wtbanners.Add(banner.name, webbanner);
					}
				}
			}
		}

		List<AdWebViewSettings.BannerInfo> bottombanners = webviewdata.GetBottomBannerInfo;
		if (bottombanners.Count > 0)
		{
			for(int i = 0; i < bottombanners.Count; i++)
			{
				var banner = bottombanners[i];
				if (banner.name == adtag)
				{
					GameObject obj = new GameObject();
					obj.name = AdExtensions.StringBuild("webview_bottom", i.ToString("d2"));
					obj.transform.parent = transform;
					obj.transform.position = Vector3.zero;
					AdWebViewBanner webbanner = obj.AddComponent<AdWebViewBanner>();
					webbanner.BannerInit(banner);
					if (!wbbanners.ContainsKey(banner.name))
					{
						wbbanners.Add(banner.name, webbanner);
					}

				}
			}
		}

	}

	/// <summary>WebViewバナー初期化</summary>
	/// <param name="label">オブジェクト名</param>
	/// <param name="banners">情報</param>
	/// <param name="webviewbanners">登録ディクショナリー</param>
	private void WebViewBannerInit(string label, List<AdWebViewSettings.BannerInfo> banners, Dictionary<string, AdWebViewBanner> webviewbanners)
	{
		// Builds one AdWebViewBanner per entry on a child GameObject and sets it up with
		// BannerInit; entries with a duplicate name are created, but only the first is tracked.
		if (banners.Count > 0)
		{
			for(int i = 0; i < banners.Count; i++)
			{
				var banner = banners[i];
				GameObject obj = new GameObject();
				obj.name = AdExtensions.StringBuild(label, i.ToString("d2"));
				obj.transform.parent = transform;
				obj.transform.position = Vector3.zero;
				AdWebViewBanner webbanner = obj.AddComponent<AdWebViewBanner>();
				webbanner.BannerInit(banner);
				if (!webviewbanners.ContainsKey(banner.name))
				{
					webviewbanners.Add(banner.name, webbanner);
				}
			}
			Log("WebView-------> " + label + "_Init/" + webviewbanners.Count);
		}
	}
	#endregion

	#region WebView レクタングル広告

	/// <summary>WebViewレクタングル初期化</summary>
	private void WebViewRectangleInit()
	{
		// Margins are set for every rectangle entry before any object is created, because
		// WebViewRectangleCreate rereads the same entries.
		if (webviewdata.GetRectangleInfo.Count > 0)
		{
			Transform t = transform;	//root
			for (int i = 0; i < webviewdata.GetRectangleInfo.Count; i++)
			{
				AdWebViewSettings.BannerInfo adata = webviewdata.GetRectangleInfo[i];
				// Margins start at zero, so an entry whose gravity is neither CUSTOM nor CENTER,
				// or a CUSTOM entry with no matching layout object, gets all-zero margins.
				int left = 0;
				int top = 0;
				int right = 0;
				int bottom = 0;

				if (adata.gravity == AdWebViewSettings.Gravity.CUSTOM)
				{
					// Unlike the Nend and icon searches, GetComponentsInChildren finds every
					// AdRectBase in the hierarchy, this object included, sorted by name; when
					// several match, the last one processed supplies the margins.
					foreach(var current in t.GetComponentsInChildren<AdRectBase>().OrderBy(t2 => t2.name))
					{
						if (current != null && current.GetTag == adata.name)
						{
							List<AdRectBaseoObj> target = current.BaseObjList;
							for(int l = 0; l < target.Count; l++)
							{
								target[l].VertexUpdate();
								Bounds bound = target[l].GetSize;
								// CeilToInt rounds each projected edge up before it becomes a
								// distance from the screen edge; a left edge at x 89.2 gives left
								// 90.
								left = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * bound.min.x).x);
								top = Screen.height - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * bound.max.y).y);
								right = Screen.width - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * bound.max.x).x);
								bottom = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * bound.min.y).y);
								target[l].VertexDisable();
							}
						}
					}
				}
				else if (adata.gravity == AdWebViewSettings.Gravity.CENTER)
				{
					// CENTER centres a box of 300 by 250 units scaled by WebDpiRatio, and
					// Screen.width / 2 is integer division. With a 1080x1920 screen and a ratio of
					// 2, left is 540-300=240, right 1080-840=240, top 1920-1210=710 and bottom
					// 960-250=710.
					left = Mathf.CeilToInt(Screen.width / 2 - 150 * DeviceInfo.WebDpiRatio);
					top = Screen.height - Mathf.CeilToInt(Screen.height /2 + 125 * DeviceInfo.WebDpiRatio);
					right = Screen.width - Mathf.CeilToInt(Screen.width / 2 + 150 * DeviceInfo.WebDpiRatio);
					bottom = Mathf.CeilToInt(Screen.height / 2 - 125 * DeviceInfo.WebDpiRatio);
				}

				// SetMargin stores the result on the shared entry, so WebViewRectangleCreate sees
				// it.
				adata.margin.SetMargin(left, top, right, bottom);
			}
			WebViewRectangleCreate();
		}
	}

	/// <summary>WebViewレクタングルの生成</summary>
	private void WebViewRectangleCreate()
	{
		for (int i = 0; i < webviewdata.GetRectangleInfo.Count; i++)
		{
			AdWebViewSettings.BannerInfo info = webviewdata.GetRectangleInfo[i];
			GameObject obj = new GameObject();
			obj.name = AdExtensions.StringBuild("WebViewAdRectangle", i.ToString("d2"));
			obj.transform.parent = transform;
			obj.transform.position = Vector3.zero;

			// Rectangles reuse AdWebViewBanner but are set up through RectangleInit instead of
			// BannerInit.
			AdWebViewBanner webrectangle = obj.AddComponent<AdWebViewBanner>();
			webrectangle.RectangleInit(info);
			if (!webview_rectangles.ContainsKey(info.name))
			{
				webview_rectangles.Add(info.name, webrectangle);
			}
		}
		Log("Nend------->Rectangle Init/" + nend_rectangles.Count);
	}
	#endregion

	#region WebViewBanner広告 操作

	/// <summary>WebViewバナー広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void WebViewBannerShow(string tag = "")
	{
		foreach(var key in wtbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
		foreach(var key in wbbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}

	/// <summary>WebViewバナー広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void WebViewBannerHide(string tag = "")
	{
		foreach(var key in wtbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
		foreach(var key in wbbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}

	/// <summary>WebViewレクタングル広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void WebViewRectangleShow(string tag = "")
	{
		// Same tag rule as the banners: an empty tag shows every WebView rectangle.
		foreach(var key in webview_rectangles)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}

	/// <summary>WebViewレクタングル広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void WebViewRectangleHide(string tag = "")
	{
		foreach(var key in webview_rectangles)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}

	#endregion

	#region WebViewイコン広告

	/// <summary>WebViewアイコン広告の初期化</summary>
	private void WebViewIconInit()
	{
		// Only direct children whose AdRectBase tag equals the icon entry's name are measured, and
		// for each only its first placeholder, because of the l < 1 bound.
		Transform t = transform;		//root
		if (webviewdata.GetIconInfo.Count > 0)
		{
			AdWebViewSettings.IconInfo adata;
			for(int i = 0; i < webviewdata.GetIconInfo.Count; i++)
			{
				adata = webviewdata.GetIconInfo[i];
				foreach(Transform current in t.Cast<Transform>().OrderBy(t2 => t2.name))
				{
					AdRectBase hit = current.GetComponent<AdRectBase>();
					if (hit != null)
					{
						if (hit.GetTag == adata.name)
						{
							List<AdRectBaseoObj> target = hit.BaseObjList;
							for(int l = 0; l < target.Count && l < 1; l++)
							{
								target[l].VertexUpdate();
								Bounds bound = target[l].GetSize;
								
								// Margins here are distances from each screen edge, computed as
								// for the WebView CUSTOM rectangle, and a later matching child
								// overwrites an earlier one.
								int left = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * bound.min.x).x);
								int top = Screen.height - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * bound.max.y).y);
								int right = Screen.width - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * bound.max.x).x);
								int bottom = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * bound.min.y).y);
								
								target[l].VertexDisable();
								
								adata.margin.SetMargin(left, top, right, bottom);
							}
						}
					}
				}
			}
			// Creation follows measurement; when there are no icon entries, nothing is created.
			WebViewIconCreate();
		}
	}

	/// <summary>WebViewアイコンの生成</summary>
	private void WebViewIconCreate()
	{
		for (int i = 0; i < webviewdata.GetIconInfo.Count; i++)
		{
			AdWebViewSettings.IconInfo info = webviewdata.GetIconInfo[i];
			GameObject obj = new GameObject();
			obj.name = AdExtensions.StringBuild("WebViewAdIcon", i.ToString("d2"));
			obj.transform.parent = transform;
			obj.transform.position = Vector3.zero;
			AdWebViewIcon webviewicon = obj.AddComponent<AdWebViewIcon>();
			// Entries that share a name are all created, but only the first is tracked in
			// webview_icons.
			webviewicon.Init(info);
			if (!webview_icons.ContainsKey(info.name))
			{
				webview_icons.Add(info.name, webviewicon);
			}
		}
		Log("WebView------->Icon Init/" + webview_icons.Count);
	}

	/// <summary>WebViewアイコン広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void WebViewIconShow(string tag = "")
	{
		// Called from IconShow once per tag, or once with the empty default to show every icon.
		foreach(var key in webview_icons)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}

	/// <summary>WebViewアイコン広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void WebViewIconHide(string tag = "")
	{
		foreach(var key in webview_icons)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}
	#endregion;

	#region ZucksBanner広告
	/// <summary>Zucksバナー削除処理</summary>
	private void ZucksBannerDestroy()
	{
		// Same teardown pattern as the other networks: destroy each tracked object, then clear the
		// dictionary.
		var topbanners = ztbanners.ToList();
		for (int i = 0; i < topbanners.Count; i++)
		{
			Destroy(topbanners[i].Value.gameObject);
		}
		ztbanners.Clear();
		var bottombanners = zbbanners.ToList();
		for (int i = 0; i < bottombanners.Count; i++)
		{
			Destroy(bottombanners[i].Value.gameObject);
		}
		zbbanners.Clear();
		var rectangles = zucks_rectangles.ToList();
		for (int i = 0; i < rectangles.Count; i++)
		{
			Destroy(rectangles[i].Value.gameObject);
		}
		zucks_rectangles.Clear();
	}

	/// <summary>Zucksのバナーをインストラクタする</summary>
	protected void ZucksBannerInit(AdType.BannerPoint point)
	{
		// Fills ztbanners and zbbanners according to the flags set in point.
		if (point.HasFlag(AdType.BannerPoint.TOP))
		{
			ZucksBannerInit("ZuckTopBanner", zucksdata.GetTopBannerInfo, ztbanners);
		}

		if (point.HasFlag(AdType.BannerPoint.BOTTOM))
		{
			ZucksBannerInit("ZuckBottomBanner", zucksdata.GetBottomBannerInfo, zbbanners);
		}
	}

	/// <summary>Zucksバナー初期化</summary>
	/// <param name="label">オブジェクト名</param>
	/// <param name="datas">情報</param>
	/// <param name="banners">登録ディクショナリー</param>
	private void ZucksBannerInit(string label, List<AdZucksSettings.BannerInfo> datas, Dictionary<string, ZucksAdRelativeBanner> banners)
	{
		if (datas.Count > 0)
		{
			for(int i = 0; i < datas.Count; i++)
			{
				var zdata = datas[i];
				GameObject obj = new GameObject();
				obj.name = AdExtensions.StringBuild(label, i.ToString("d2"));
				obj.transform.parent = transform;
				obj.transform.position = Vector3.zero;
				// Zucks banners are set up with Init and keyed by name; an extra object with a
				// duplicate name stays untracked.
				ZucksAdRelativeBanner zucksbanner = obj.AddComponent<ZucksAdRelativeBanner>();
				zucksbanner.Init(zdata);
				if (!banners.ContainsKey(zdata.name))
				{
					banners.Add(zdata.name, zucksbanner);
				}
			}
			Log("Zucks------->" + label + " Init/" + ztbanners.Count);
		}
	}

	/// <summary>
	/// Creates one Zucks rectangle per entry with no margin measurement, unlike the Nend and
	/// WebView rectangles; an empty list creates nothing.
	/// </summary>
	private void ZucksRectangleInit()
	{
		List<AdZucksSettings.BannerInfo> infos = zucksdata.GetRectangleInfo;
		if (infos.Count > 0)
		{
			Transform t = transform;		//root
			for(int i = 0; i < infos.Count; i++)
			{
				AdZucksSettings.BannerInfo banner = infos[i];
				GameObject obj = new GameObject();
				obj.name = AdExtensions.StringBuild("ZucksAdRectangle", i.ToString("d2"));
				obj.transform.parent = t;
				obj.transform.position = Vector3.zero;
				ZucksAdRelativeBanner zucksrectan = obj.AddComponent<ZucksAdRelativeBanner>();
				zucksrectan.Init(banner);
				if (!zucks_rectangles.ContainsKey(banner.name))
				{
					zucks_rectangles.Add(banner.name, zucksrectan);
				}
			}
		}
	}

	/// <summary>Zucksバナー広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void ZucksBannerShow(string tag)
	{
		// ZucksBannerShow has no default for tag, but a null or empty tag still shows every Zucks
		// banner.
		foreach(var key in ztbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
		foreach(var key in zbbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}

	/// <summary>Zucksバナー広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void ZucksBannerHide(string tag)
	{
		foreach(var key in ztbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
		foreach(var key in zbbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}

	/// <summary>Zucksフィード広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void ZucksRectangleShow(string tag)
	{
		foreach(var key in zucks_rectangles)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}

	/// <summary>Zucksフィード広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void ZucksRectangleHide(string tag)
	{
		foreach(var key in zucks_rectangles)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}
	#endregion

	#region IMOBILE
	/// <summary>Imobileバナー削除処理</summary>
	private void ImobileBannerDestroy()
	{
		var topbanners = itbanners.ToList();
		for (int i = 0; i < topbanners.Count; i++)
		{
			Destroy(topbanners[i].Value.gameObject);
		}
		itbanners.Clear();
		var bottombanners = ibbanners.ToList();
		for (int i = 0; i < bottombanners.Count; i++)
		{
			Destroy(bottombanners[i].Value.gameObject);
		}
		ibbanners.Clear();
		var rectangles = imobile_rectangles.ToList();
		for (int i = 0; i < rectangles.Count; i++)
		{
			Destroy(rectangles[i].Value.gameObject);
		}
		imobile_rectangles.Clear();
	}
	
	/// <summary>Imobileバナーをインストラクタする</summary>
	protected void ImobileBannerInit(AdType.BannerPoint point)
	{
		// The positions are tested independently, so a point with both flags builds both sets.
		if (point.HasFlag(AdType.BannerPoint.TOP))
		{
			ImobileBannerInit("ImobileTopBanner", imobiledata.GetTopBannerInfo, itbanners);
		}
		
		if (point.HasFlag(AdType.BannerPoint.BOTTOM))
		{
			ImobileBannerInit("ImobileBottomBanner", imobiledata.GetBottomBannerInfo, ibbanners);
		}
	}
	
	/// <summary>Imobileバナー初期化</summary>
	/// <param name="label">オブジェクト名</param>
	/// <param name="datas">情報</param>
	/// <param name="banners">登録ディクショナリー</param>
	private void ImobileBannerInit(string label, List<AdImobileSettings.AdInlineInfo> datas, Dictionary<string, ImobileAdBanner> banners)
	{
		if (datas.Count > 0)
		{
			for(int i = 0; i < datas.Count; i++)
			{
				ImobileAdBanner imobilebanner = new GameObject().AddComponent<ImobileAdBanner>();
				imobilebanner.name = AdExtensions.StringBuild(label, i.ToString("d2"));
				imobilebanner.transform.parent = transform;
				imobilebanner.transform.position = Vector3.zero;
				// SetBannerSettings receives both the whole Imobile settings and the single entry,
				// and the entry's call tag becomes the dictionary key.
				imobilebanner.SetBannerSettings(imobiledata, datas[i]);
				if (!banners.ContainsKey(datas[i].GetCallTag))
				{
					banners.Add(datas[i].GetCallTag, imobilebanner);
				}
			}
			Log("Imobile------->" + label + "_Init/" + itbanners.Count);
		}
	}

	/// <summary>Imobileバナー広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void ImobileBannerShow(string tag = "")
	{
		foreach(var key in itbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
		foreach(var key in ibbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}
	
	/// <summary>Imobileバナー広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void ImobileBannerHide(string tag = "")
	{
		foreach(var key in itbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
		foreach(var key in ibbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}

	/// <summary>
	/// Imobile rectangles are created straight from the settings with SetRectanSettings; no layout
	/// measurement is done for this network.
	/// </summary>
	private void ImobileRectangleInit()
	{
		List<AdImobileSettings.AdInlineInfo> infos = imobiledata.GetRectanInfo;
		if (infos.Count > 0)
		{
			for(int i = 0; i < infos.Count; i++)
			{
				ImobileAdBanner rectangle = new GameObject().AddComponent<ImobileAdBanner>();
				rectangle.name = AdExtensions.StringBuild("ImobileAdRectangle", i.ToString("d2"));
				rectangle.transform.parent = transform;
				rectangle.transform.position = Vector3.zero;
				rectangle.SetRectanSettings(imobiledata, infos[i]);
				if (!imobile_rectangles.ContainsKey(infos[i].GetCallTag))
				{
					imobile_rectangles.Add(infos[i].GetCallTag, rectangle);
				}
			}
			Log("Imobile------->Rectangle Init/" + imobile_rectangles.Count);
		}
	}

	/// <summary>Imobileレクタングル広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void ImobileRectangleShow(string tag = "")
	{
		// Only rectangles registered by ImobileRectangleInit are affected; an unknown tag is
		// ignored.
		foreach(var key in imobile_rectangles)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}
	
	/// <summary>Imobileレクタングル広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void ImobileRectangleHide(string tag = "")
	{
		foreach(var key in imobile_rectangles)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}

	/// <summary>Imobileウォール初期化</summary>
	public void ImobileWallInit()
	{
		// Only one wall is created: a second call returns early while the first wall object still
		// exists.
		if (wall != null) return;

		wall = new GameObject().AddComponent<ImobileAdFullScreen>();
		wall.name = "ImobileWal";
		wall.transform.parent = transform;
		wall.SetSettings(ImobileAdFullScreen.AdType.Wall, imobiledata);
	}

	/// <summary>Imobileウォール広告を表示する</summary>
	public void ImobileWallShow()
	{
		// Showing does nothing before ImobileWallInit has run, for example when WallType is not
		// Imobile and AdInit skipped the wall.
		if (wall == null)
		{
			return;
		}
		wall.Show();
	}
	#endregion;

	#region Admob
	/// <summary>Admobバナー削除処理</summary>
	private void AdmobBannerDestroy()
	{
		// Destroy a BannerView.
		var topbanners = admob_tbanners.ToList();
		// Destroying the GameObject is the only teardown done here; the dictionaries are then
		// emptied so a later init can register fresh banners.
		for (int i = 0; i < topbanners.Count; i++)
		{
			Destroy(topbanners[i].Value.gameObject);
		}
		admob_tbanners.Clear();

		var bottombanners = admob_bbanners.ToList();
		for (int i = 0; i < bottombanners.Count; i++)
		{
			Destroy(bottombanners[i].Value.gameObject);
		}
		admob_bbanners.Clear();

		var rectangles = admob_rectans.ToList();
		for (int i = 0; i < rectangles.Count; i++)
		{
			Destroy(rectangles[i].Value.gameObject);
		}
		admob_rectans.Clear();
	}
	
	/// <summary>Admobバナーをインストラクタする</summary>
	protected void AdmobBannerInit(AdType.BannerPoint point)
	{
		// Same flag handling as the other networks; rectangles go through the same helper via
		// AdmobRectangleInit.
		if (point.HasFlag(AdType.BannerPoint.TOP))
		{
			AdmobBannerInit("AdmobTopBanner", admobdata.GetTopBannerInfo, admob_tbanners);
		}
		
		if (point.HasFlag(AdType.BannerPoint.BOTTOM))
		{
			AdmobBannerInit("AdmobBottomBanner", admobdata.GetBottomBannerInfo, admob_bbanners);
		}
	}

	/// <summary>Admobレクタングールの生成</summary>
	private void AdmobRectangleInit()
	{
		// Rectangles reuse the banner helper with their own list and dictionary, so they are named
		// AdmobRectangle00, AdmobRectangle01 and so on.
		AdmobBannerInit("AdmobRectangle", admobdata.GetRectangleInfo, admob_rectans);
	}
	
	/// <summary>Admobバナー初期化</summary>
	/// <param name="label">オブジェクト名</param>
	/// <param name="datas">情報</param>
	/// <param name="banners">登録ディクショナリー</param>
	private void AdmobBannerInit(string label, List<AdBaseBanner> datas, Dictionary<string, AdmobBanner> banners)
	{
		if (datas.Count > 0)
		{
			for(int i = 0; i < datas.Count; i++)
			{
				AdmobBanner admobbanner = new GameObject().AddComponent<AdmobBanner>();
				admobbanner.name = AdExtensions.StringBuild(label, i.ToString("d2"));
				admobbanner.transform.parent = transform;
				// localPosition is used here, so Admob objects sit at this component's origin, not
				// at the world origin the other networks use.
				admobbanner.transform.localPosition = Vector3.zero;
				// The test ID info from the Admob settings is passed to every banner together with
				// its own entry.
				admobbanner.Init(admobdata.GetTestIDInfo, datas[i]);
				if (!banners.ContainsKey(datas[i].GetCallTag))
				{
					banners.Add(datas[i].GetCallTag, admobbanner);
				}
			}
			Log("Admob------->" + label + "_Init/" + banners.Count);
		}
	}
	
	/// <summary>Admobバナー広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void AdmobBannerShow(string tag = "")
	{
		foreach(var key in admob_tbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
		foreach(var key in admob_bbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}

	/// <summary>
	/// Shows only the one banner registered under adtag at the given position and returns its
	/// BannerView through Self. A null or empty tag, a point other than exactly TOP or BOTTOM, or
	/// an unknown tag returns null and shows nothing.
	/// </summary>
	public GoogleMobileAds.Api.BannerView AdmobBannerShow(AdType.BannerPoint point, string adtag)
	{
		if (string.IsNullOrEmpty(adtag)) return null;

		if (point == AdType.BannerPoint.TOP)
		{
			AdmobBanner banner = GetAdmobBanner(admob_tbanners, adtag);
			if (banner != null)
			{
				banner.Show();
				return banner.Self;
			}
		}
		else if (point == AdType.BannerPoint.BOTTOM)
		{
			AdmobBanner banner = GetAdmobBanner(admob_bbanners, adtag);
			if (banner != null)
			{
				banner.Show();
				return banner.Self;
			}
		}

		return null;
	}

	private AdmobBanner GetAdmobBanner(Dictionary<string, AdmobBanner> banners, string calltag)
	{
		// FirstOrDefault on a KeyValuePair yields a default pair whose Value is null when no key
		// matches, so the null check turns a miss into a null result.
		KeyValuePair<string, AdmobBanner> data = banners.Where(element => element.Key == calltag).FirstOrDefault();
		if (data.Value != null) return data.Value;
		return null;
	}
	
	/// <summary>Admobバナー広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void AdmobBannerHide(string tag = "")
	{
		// Hides across both Admob banner dictionaries, including any banner shown through the
		// tagged AdmobBannerShow overload.
		foreach(var key in admob_tbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
		foreach(var key in admob_bbanners)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}
	
	/// <summary>Admobレクタングル広告を表示する</summary>
	/// <param name="tag">呼び出し元</param>
	public void AdmobRectangleShow(string tag = "")
	{
		foreach(var key in admob_rectans)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Show();
		}
	}
	
	/// <summary>Admobレクタングル広告を非表示状態にする</summary>
	/// <param name="tag">呼び出し元</param>
	public void AdmobRectangleHide(string tag = "")
	{
		foreach(var key in admob_rectans)
		{
			if (key.Key == tag || string.IsNullOrEmpty(tag)) key.Value.Hide();
		}
	}

	#endregion

	#region Nativex
	private void FiveRectanInit()
	{

	}

	/// <summary>Fiveレクタングル広告を表示する</summary>
	/// <param name="adtag">呼び出し元</param>
	public void FiveRectanShow(string adtag)
	{
		// The tag is forwarded as the Five placement; with no AdInterstitial instance, nothing
		// happens.
		if (Singleton<AdInterstitial>.Instance != null) Singleton<AdInterstitial>.Instance.FiveRectanShow(adtag);
	}

	/// <summary>Fiveレクタングル広告を非表示状態にする</summary>
	public void FiveRectanHide()
	{
		if (Singleton<AdInterstitial>.Instance != null) Singleton<AdInterstitial>.Instance.FiveRectanHide();
	}

	#endregion

	#region LOG
	/// <summary>
	/// These wrappers forward each message to AdDebug at the matching severity: log, error or
	/// warning.
	/// </summary>
	private void Log(object message){ AdDebug.Log(message); }
	private void LogError(object message){ AdDebug.LogError(message); }
	private void LogWarning(object message){ AdDebug.LogWarning(message); }
	#endregion
}
