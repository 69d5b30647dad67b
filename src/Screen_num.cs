/// <summary>
/// スクリーン番号(ScreenManager.now_staget)。Screen_00が中央、Screen_01が"Left"(左ボタンだけ出る画面)、
/// Screen_02が"Right"(右ボタンだけ出る画面)。UI_Toolbar.BtnMoveChangeの呼び方に合わせている。
/// </summary>
public enum Screen_num
{
	/// <summary>
	/// The explicit values 0, 1 and 2 are the screen numbers stored in ScreenManager.now_staget.
	/// </summary>
	Screen = 0,
	Left = 1,
	Right = 2,
}
