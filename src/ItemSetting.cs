using UnityEngine;
using Malee;
using System;

#region Using Directives
#endregion
/// <summary>
/// - アイテム設定データ.
/// </summary>
public class ItemSetting : UnityEngine.ScriptableObject {
	/// <summary>
	/// Draws the list as reorderable in the inspector; the field type derives from ReorderableArray
	/// as this needs.
	/// </summary>
	[Reorderable]
	public ItemDataList data;
}

/// <summary>
/// - アイテム設定リストデータ.
/// </summary>
[System.Serializable]
public class ItemDataList : ReorderableArray<ItemData> {
}

/// <summary>
/// - ItemData.
/// </summary>
[System.Serializable]
public class ItemData {
	/// <summary>
	/// - スプライト.
	/// </summary>
	public string	sprite_name;

	/// <summary>
	/// - テキスト.
	/// </summary>
	[Multiline(2)]
	public string	text;
}
