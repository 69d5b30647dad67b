/*
 * Configures an interstitial ad from settings and keeps one loaded. Init sets the frame id,
 * subscribes logging handlers to the base class's events and starts the first load. The handlers
 * for a failed show and for a dismissed ad each start the next load.
 */
using System;
using UnityEngine;
using Ad;
using Ad.Extension;

namespace Ad.Zucks {

    using AdSettings.Zucks;

    public class ZucksAdInterstitial : ZucksAdNetwork.ZucksAdNetworkInterstitial {

        /// <summary>
        /// Each call adds the handlers again, so calling Init twice makes every event run its
        /// handler twice and a dismiss start two loads.
        /// </summary>
        public void Init(AdZucksSettings.InterInfo data) {
            frameId = data.GetID;

            // .NET event handlers
            OnReceiveAd += HandleReceiveAd;// AD の取得（ロード完了）通知
            OnLoadFailAd += HandleLoadFailAd;// AD の取得に失敗した場合の通知
            OnShowAd += HandleShowAd;// Interstitial 広告の表示通知
            OnShowFailAd += HandleShowFailAd;// Interstitial 広告の表示に失敗した場合の通知
            OnCancelDisplayRate += HandleCancelDisplayRate;// 表示インプレッションの対象から除外する試行を確認する場合の通知
            OnTapAd += HandleTapAd;// Interstitial 広告をタップした場合の通知
            OnDismissAd += HandleDismissAd;// Interstitial 広告の表示が正常に終了した場合の通知

            // ロード開始
            Load();
        }

        void HandleReceiveAd(object sender, EventArgs e) {
            AdDebug.Log("広告情報ロード完了");
        }

        void HandleLoadFailAd(object sender, EventArgs e) {
            AdDebug.Log("広告情報ロードエラー");
        }

        void HandleShowAd(object sender, EventArgs e) {
            AdDebug.Log("広告表示");
        }

        void HandleShowFailAd(object sender, EventArgs e) {
            AdDebug.Log("広告表示エラー");
            Load();
        }

        void HandleCancelDisplayRate(object sender, EventArgs e) {
            AdDebug.Log("表示率キャンセル");
        }

        void HandleTapAd(object sender, EventArgs e) {
            AdDebug.Log("広告タップ");

        }

        void HandleDismissAd(object sender, EventArgs e) {
            AdDebug.Log("広告クローズ");
            // Loading straight after a dismiss readies the next ad, while a load failure is only
            // logged and does not start another load.
            Load();
        }
    }
}
