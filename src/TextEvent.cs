/*
 * Defines the serialized conversation data. A TextEvent is a named, ordered list of TextParameter
 * lines, and each line has text, a speaker, a portrait placement and tags that mark substrings
 * with NGUI colour or wait codes. Order matters, because a System line after the last spoken one
 * marks the end.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 会話イベント(セリフの並び)。parametersの1件が1セリフ。
/// 最後に表示するセリフの次には、キャラがSystemの1件を置く(EventManager.TextRunが次の1件を見て閉じるボタンに切り替える)。
/// event_nameが"Log"のものだけバックログに残す。
/// </summary>
[System.Serializable]
public class TextEvent
{
	public string event_name;
	public List<TextParameter> parameters = new List<TextParameter>();
}

/// <summary>
/// 1セリフ分のデータ。文章、話すキャラ、立ち絵の出し方、文章の一部に付けるタグ(色・ウェイト)。
/// </summary>
[System.Serializable]
public class TextParameter
{
	public string text;
	public SelectCharacter character;
	public SelectSituation situation;
	public List<TextTag> tags = new List<TextTag>();

	/// <summary>
	/// target: 対象の文字列("x/y"ならyの中のxだけ)。tag_code: NGUIのタグ("[ff0000]"、ウェイトは"[w0.5]")。
	/// "["を含まないtag_codeはギミック名としてUI_Text.text_gimmicに渡る。
	/// </summary>
	[System.Serializable]
	public class TextTag
	{
		public string target;
		public string tag_code;
	}
}

/// <summary>
/// 話すキャラ。System・Event・Unknown以外はUI_Characterのsettingにタグとして並べ、名前と立ち絵を引く。
/// </summary>
public enum SelectCharacter
{
	System,		// 地の文(立ち絵・名前を消す)
	Event,		// 裏文(立ち絵はそのまま、名前を消す)
	Unknown,	// 誰かわからない("???")
	/// <summary>
	/// Entries after Unknown are the cast, and each new speaker needs a matching UI_Character
	/// setting tag.
	/// </summary>
	Player,		// 主人公
}

/// <summary>
/// 立ち絵の出し方。Singleは他の立ち絵を全て消し、Multiは同じ位置の立ち絵だけ消す。
/// </summary>
public enum SelectSituation
{
	TextOnly,
	Single_Left,
	Single_Right,
	Single_Center,
	Multi_Left,
	Multi_Right,
	Multi_Center,
}
