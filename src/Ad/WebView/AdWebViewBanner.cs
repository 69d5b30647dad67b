/*
 * Shows a banner ad as an embedded web view whose page URL and screen margins come from a
 * BannerInfo. BannerInit or RectangleInit builds the URL with StringBuild and works out the
 * margins, then CreateUniWebView adds a WebViewObject to this GameObject, loads the page and, on
 * success, marks the component initialised. Show, Hide and IsWebView toggle visibility afterwards,
 * but only once that initialisation has succeeded; before that they only warn.
 */
using Ad.Extension;
using UnityEngine;

namespace Ad.WebView {

    using AdSettings.WebView;

	/// <summary>
	/// WebView用バナー
	/// </summary>
	public class AdWebViewBanner : MonoBehaviour {
        //uniwebview本体
        private UniWebView uniwebview;

        //WebViewObject
        private WebViewObject webviewobj;

        //webviewを使うかのスイッチ
        private bool iswebview = false;

        //初期化できたか
        private bool isinit = false;

        /// <summary>
        /// webviewを使うか
        /// </summary>
        public bool IsWebView {
            get { return iswebview; }
            set {
                // Before a successful load the value is not stored, so IsWebView keeps reading
                // false.
                if (!isinit) {
                    AdDebug.LogWarning("AdWebViewBanner--->Init Err!!");
                    return;
                }
                iswebview = value;

                AdDebug.Log("AdWebViewBanner------>" + name + (iswebview ? "/On" : "/Off"));
                if (webviewobj != null) {
                    webviewobj.SetVisibility(iswebview);
                }
            }
        }

        //バナー初期設定
        public void BannerInit(AdWebViewSettings.BannerInfo param) {
            AdWebViewSettings.Margin margin = param.margin;
            var url = string.Empty;
            var prefix = string.Empty;

            prefix = "YOUR_AID";
            // The footer page is the default; the world parameter is "world" outside Japan and
            // empty otherwise.
            url = AdExtensions.StringBuild(ServerExamination.BaseURL, "webview/banner/footer.php", "?os=", "android", "&aid=", prefix, "&type=", param.TypeToString, "&world=", !AdManager.IsJapan ? "world" : string.Empty);

            //バナーの設定向き
            if (param.gravity == AdWebViewSettings.Gravity.TOP) {
                url = AdExtensions.StringBuild(ServerExamination.BaseURL, "webview/banner/header.php", "?os=", "android", "&aid=", prefix, "&type=", param.TypeToString, "&world=", !AdManager.IsJapan ? "world" : string.Empty);
                // Margins are insets from each screen edge, and the strip is 50 units tall scaled
                // by WebDpiRatio; only Bottom is computed, so Top keeps its value from
                // param.margin. With height 1920 and ratio 3, Bottom is 1920 − 150 = 1770, leaving
                // a 150-pixel strip at the top.
                margin.Bottom = Screen.height - Mathf.CeilToInt(50 * DeviceInfo.WebDpiRatio);
            } else if (param.gravity == AdWebViewSettings.Gravity.CENTER) {
                // Centres the strip, with Screen.height / 2 done as integer division: for height
                // 1920 and ratio 3, Top = 1920 − 1035 = 885 and Bottom = ceil(960 − 75) = 885.
                margin.Top = Screen.height - Mathf.CeilToInt(Screen.height / 2 + 25 * DeviceInfo.WebDpiRatio);
                margin.Bottom = Mathf.CeilToInt(Screen.height / 2 - 25 * DeviceInfo.WebDpiRatio);
            } else {
                // Bottom placement: only Top is computed, for example 1920 − 150 = 1770, and
                // Bottom keeps param.margin's value.
                margin.Top = Screen.height - Mathf.CeilToInt(50 * DeviceInfo.WebDpiRatio);
            }
            // Centres a strip 320 units wide: with width 1080 and ratio 3, Left = ceil(540 − 480)
            // = 60 and Right = 1080 − 1020 = 60.
            margin.Left = Mathf.CeilToInt(Screen.width / 2 - 160 * DeviceInfo.WebDpiRatio);
            margin.Right = (Screen.width) - Mathf.CeilToInt(Screen.width / 2 + 160 * DeviceInfo.WebDpiRatio);

            AdDebug.Log("WebViewURL->" + url);
            var str = AdExtensions.StringBuild("AdWebViewBanner-->Banner ", margin.ToString());
            AdDebug.Log(str);
            CreateUniWebView(url, margin, param.automaticDisplay);
        }

        /// <summary>
        /// 長方形のバナー初期設定
        /// </summary>
        /// <param name="param"></param>
        public void RectangleInit(AdWebViewSettings.BannerInfo param) {
            string prefix = string.Empty;
            prefix = "YOUR_AID";
            string url = string.Empty;
            // Unlike BannerInit, the margins are used exactly as configured, with no calculation
            // from the screen size.
            url = AdExtensions.StringBuild(ServerExamination.BaseURL, "webview/banner/rectangle.php", "?os=", "android", "&aid=", prefix, "&type=", param.TypeToString, "&world=", !AdManager.IsJapan ? "world" : string.Empty);
            AdWebViewSettings.Margin margin = param.margin;

            var str = AdExtensions.StringBuild("AdWebViewBanner-->Rectang ", margin.ToString());
            AdDebug.Log(str);
            CreateUniWebView(url, margin, param.automaticDisplay);
        }

        /// <summary>
        /// UniWebView
        /// </summary>
        /// <param name="url">URl</param>
        /// <param name="margin">マージン</param>
        /// <param name="isautoshow">自動表示</param>
        private void CreateUniWebView(string url, AdWebViewSettings.Margin margin, bool isautoshow) {
            // Only the first call creates and loads the view. Later calls return here without
            // applying the new URL or margins, including calls made after a load that threw.
            if (webviewobj == null) {
                webviewobj = gameObject.AddComponent<WebViewObject>();
                webviewobj.Init((msg) => {
                    AdDebug.Log(string.Format("CallFromJS[{0}]", msg));
                });
                webviewobj.SetMargins(margin.Left, margin.Top, margin.Right, margin.Bottom);
                try {
                    // isinit is set only when LoadURLWithData returns without throwing, and that
                    // is what gates IsWebView; the auto-show setting then sets the visibility.
                    webviewobj.LoadURLWithData(url);
                    isinit = true;
                    IsWebView = isautoshow;
                } catch (System.Exception e) {
                    isinit = false;
                    AdDebug.LogWarning(e);
                }
            }
        }

        /// <summary>
        /// Webviewを表示
        /// </summary>
        public void Show() {
            IsWebView = true;
        }

        /// <summary>
        /// Webviewを非表示
        /// </summary>
        public void Hide() {
            IsWebView = false;
        }
    }
}
