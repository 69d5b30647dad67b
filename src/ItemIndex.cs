/// <summary>
/// アイテム番号(ItemSettingのdataの添字、item_stateの"ItemN")。Stage06、Stage11、Stage15～19で使う名前。番号はITEM_NAMEと同じ表。
/// </summary>
public enum ItemIndex
{
	にせ彫金彫刻国家資格認定証 = 0,		// ITEM_NAME.MINIBOX
	祈りのロザリオ_丸 = 10,				// item_4_board
	祈りのロザリオ = 11,				// item_5_ice
	懐中時計_針なし５時_分針不要_開発要２５ = 13,	// item_6_clock_01
	懐中時計_針なし５時３５分_開発要１ = 14,		// item_6_clock_02
	デカい旗 = 15,					// item_6_flag
	祈りのロザリオ_三角 = 17,			// item_6_shield
	ドライバー = 18,					// item_7_driver
	ジグソーＡ = 24,					// ITEM_NAME.GASOLINE、item_8_box
	剣 = 27,						// ITEM_NAME.SWORD
	折れてない杖 = 28,				// ITEM_NAME.SHEATH
	杖 = 29,						// ITEM_NAME.CANE
}
