/*
 * Groups the per-network settings objects that AdManager serializes in the inspector and hands
 * them out through read-only getters. AdInterstitial reads its Nend, i-mobile and Zucks entries
 * from here.
 */
using UnityEngine;

using AdSettings.Nend;
using AdSettings.Imobile;
using AdSettings.WebView;
using AdSettings.Zucks;
using AdSettings.Admob;

/// <summary>
/// ASPの設定管理: AdManagerがインスペクタで持つ各ASPの設定を渡す
/// </summary>
[System.Serializable]
public class AdSetting
{
	/// <summary>
	/// Each field starts as a new instance, so every getter has an object to return before the
	/// inspector fills it.
	/// </summary>
	[SerializeField]
	private AdNendSettings nend = new AdNendSettings();

	[SerializeField]
	private AdImobileSettings imobile = new AdImobileSettings();

	[SerializeField]
	private AdWebViewSettings webview = new AdWebViewSettings();

	[SerializeField]
	private AdZucksSettings zucks = new AdZucksSettings();

	[SerializeField]
	private AdAdmobSettings admob = new AdAdmobSettings();

	/// <summary>Nend情報</summary>
	public AdNendSettings GetNendInfo { get { return nend; } }

	/// <summary>Imobile情報</summary>
	public AdImobileSettings GetImobileInfo { get { return imobile; } }

	/// <summary>WebView情報</summary>
	public AdWebViewSettings GetWebViewInfo { get { return webview; } }

	/// <summary>Zucks情報</summary>
	public AdZucksSettings GetZucksInfo { get { return zucks; } }

	/// <summary>Admob情報</summary>
	public AdAdmobSettings GetAdmobInfo { get { return admob; } }
}
