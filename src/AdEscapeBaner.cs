/*
 * Starts one IconTrap-mode icon ad from Start, using an inspector-editable IconInfo whose default
 * turns automatic display on.
 */
using UnityEngine;
using Ad.WebView;
using AdSettings.WebView;

/// <summary>
/// タイトルの脱出ゲームバナー: IconTrapモードのAdWebViewIcon。Startで読み込む(自動表示はAdWebViewIconが行う)
/// </summary>
public class AdEscapeBaner : AdWebViewIcon
{
	[SerializeField]
	private AdWebViewSettings.IconInfo info = new AdWebViewSettings.IconInfo { mode = AdWebViewSettings.Mode.IconTrap, automaticDisplay = true };

	private void Start()
	{
		Init(info);
	}
}
