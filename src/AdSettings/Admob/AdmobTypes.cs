namespace AdSettings.Admob
{
	/// <summary>
	/// バナーのサイズ(SMARTは標準バナー、RECTANGLEはミディアムレクタングル)
	/// </summary>
	public enum BannerSize
	{
		SMART,
		RECTANGLE
	}

	/// <summary>
	/// バナーの位置(CENTERとBOTTOM_CENTERはどちらも下に出る)
	/// </summary>
	public enum Point
	{
		TOP,
		CENTER,
		BOTTOM_CENTER
	}
}
