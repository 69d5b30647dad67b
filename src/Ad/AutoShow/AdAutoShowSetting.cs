namespace Ad.AutoShow
{
	/// <summary>
	/// テスト用設定: AdManagerが隠しフィールドとして持つだけで、読むコードはない
	/// </summary>
	[System.Serializable]
	public class AdAutoShowSetting
	{
	}
}
