/*
 * Runs the base FullScreenAdShow, then shows each interstitial network whose flag is set in
 * InterstitialType, so one call can show several networks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//インスペクタで表示タイミングを設定する
public class GameInterstatial : AdInterstitial 
{
    public override void FullScreenAdShow()
    {
        // 広告のタイプはインスペクタでフラグ管理する(複数の広告を一緒に出すとき)
        base.FullScreenAdShow();

        if (InterstitialType.HasFlag(AdInterstitialType.Nend))
        {
            NendShow();
        }
        // The two Imobile flags exclude each other: with both set, neither Imobile ad is shown.
        if (InterstitialType.HasFlag(AdInterstitialType.Imobile) && !InterstitialType.HasFlag(AdInterstitialType.ImobileText))
        {
            ImobileNormalShow();
        }
        if (!InterstitialType.HasFlag(AdInterstitialType.Imobile) && InterstitialType.HasFlag(AdInterstitialType.ImobileText))
        {
            ImobileTextPopupShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.UnityAds))
        {
            UnityAdsShow();
        }
        if (InterstitialType.HasFlag(AdInterstitialType.Zucks))
        {
            ZucksShow();
        }
    }
}
