/// <summary>
/// 広告の種類(AdManagerがPlayerPrefsの文字列から選ぶ)
/// </summary>
public static class AdType
{
	/// <summary>上段・下段バナーのASP</summary>
	public enum AdBannerType
	{
		Nend,
		WebView,
		Imobile,
		Zucks,
		Admob
	}

	/// <summary>レクタングルのASP(FiveはAdInterstitialが出す)</summary>
	public enum AdRectangleType
	{
		Nend,
		WebView,
		Imobile,
		Zucks,
		Admob,
		Five
	}

	/// <summary>アイコンのASP</summary>
	public enum AdIconType
	{
		Nend,
		WebView,
		Imobile
	}

	/// <summary>ウォールのASP</summary>
	public enum AdWallType
	{
		Imobile,
		UnityAds
	}

	/// <summary>
	/// バナーの位置。フラグなので ALL は TOP と BOTTOM の両方を持つ
	/// </summary>
	[System.Flags]
	public enum BannerPoint
	{
		TOP = 1,
		BOTTOM = 2,
		ALL = TOP | BOTTOM
	}
}
