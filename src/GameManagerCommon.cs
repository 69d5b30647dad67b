/// <summary>
/// GameManagerのもう一つの部分。内部クラスCommon(GameManager.commons)を持つ。
/// </summary>
public partial class GameManager
{
	//内部クラス
	//
	// 各ステージ共通のデータ置き場(今のところ中身は使われていない)
	[System.Serializable]
	public class Common
	{
	}
}
