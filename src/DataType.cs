/// <summary>
/// AppliDataTransmissionで送るデータの種類(mode=login/goal/play/weapon)。
/// </summary>
public enum DataType
{
	/// <summary>
	/// Declaration order fixes the values 0 to 3, so reordering the names changes them.
	/// </summary>
	ログイン情報データ,
	ステージ別クリアカウント,
	ステージ別プレイカウント,
	武器所持ユーザーカウント,
}
