/// <summary>
/// アイテム番号(ItemSettingのdataの添字、item_stateの"ItemN")。Stage10、Stage12～14で使う名前。番号はItemIndexと同じ表。
/// </summary>
public enum ITEM_NAME
{
	MINIBOX = 0,		// item_1_box
	MATCH = 10,		// item_4_board
	ORIMONOBASAMI = 18,	// ネジに使う(Item18)
	GLOBESNOW = 23,		// item_7_snow_globe
	GASOLINE = 24,		// item_8_box
	FEEDINGBOTTLE = 26,	// item_8_feed
	SWORD = 27,
	SHEATH = 28,
	CANE = 29,			// item_cane_03
	KEY = 31,			// item_10_key
}
