/*
 * Shows an icon ad in an embedded web view, following the same pattern as the banner. Init builds
 * a page URL that includes an icon size in pixels taken from the configured margins.
 * CreateUniWebView loads that URL once into a WebViewObject. Show, Hide and IsWebView change
 * visibility only after that load returned without throwing.
 */
using Ad.Extension;
using UnityEngine;

namespace Ad.WebView {

    using AdSettings.WebView;

    /// <summary>
    /// WebView用アイコン
    /// </summary>
    public class AdWebViewIcon : MonoBehaviour {

        private bool iswebview = false;

        //uniwebview本体
        private UniWebView uniwebview;

        //WebViewObject
        private WebViewObject webviewobj;

        //初期化したかを持つ
        private bool isinit = false;

        /// <summary>
        /// Webviewが使われているかのスイッチ
        /// </summary>
        public bool IsWebView {
            get { return iswebview; }
            set {
                // Until a load succeeds the change is refused: the stored flag stays unchanged and
                // only a warning is logged.
                if (!isinit) {
                    AdDebug.LogWarning("AdWebViewIcon--->Init Err!!");
                    return;
                }
                iswebview = value;

                AdDebug.Log("AdWebViewIcon------>" + name + (iswebview ? "/On" : "/Off"));

                if (webviewobj != null) {
                    webviewobj.SetVisibility(value);
                }
            }
        }

        /// <summary>
        /// webviewの初期化
        /// </summary>
        /// <param name="param"></param>
        public void Init(AdWebViewSettings.IconInfo param) {
            AdWebViewSettings.Margin margin = param.margin;
            var url = string.Empty;
            // The icon size is the smaller margin dimension scaled by DpiRatio and rounded up:
            // width 100, height 80 and ratio 2.5 give 200. The margins handed to the view stay
            // unscaled.
            int size = Mathf.CeilToInt(Mathf.Min(margin.Width, margin.Height) * DeviceInfo.DpiRatio);
            AdDebug.Log("size--->" + size);
            if (param.mode == AdWebViewSettings.Mode.IconTrap) {
                // IconTrap mode swaps "trick" for "ap_bana" in the base URL, uses a different page
                // and sends no type parameter; both modes request a white background.
                url = AdExtensions.StringBuild(ServerExamination.BaseURL.Replace("trick", "ap_bana"), "escape_webview/escape_icon.php", "?os=", "android", "&aid=", "YOUR_AID", "&iconsize=", size, "&bkcolor=FFFFFF");
            } else {
                url = AdExtensions.StringBuild(ServerExamination.BaseURL, "webview/icon.php", "?os=", "android", "&aid=", "YOUR_AID", "&type=", param.TypeToString, "&iconsize=", size, "&bkcolor=FFFFFF");
            }
            CreateUniWebView(url, margin, param.automaticDisplay);
        }

        /// <summary>
        /// UniWebView
        /// </summary>
        /// <param name="url">URl</param>
        /// <param name="margin">マージン</param>
        /// <param name="isautoshow">自動表示</param>
        private void CreateUniWebView(string url, AdWebViewSettings.Margin margin, bool isautoshow) {
            // Later calls return here, so Init takes effect only once per component.
            if (webviewobj == null) {
                webviewobj = gameObject.AddComponent<WebViewObject>();
                webviewobj.Init((msg) => {
                    AdDebug.Log(string.Format("CallFromJS[{0}]", msg));
                });
                webviewobj.SetMargins(margin.Left, margin.Top, margin.Right, margin.Bottom);
                try {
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
            AdDebug.Log("AdWebViewIcon--->Show");

            IsWebView = true;
        }

        /// <summary>
        /// Webviewを非表示
        /// </summary>
        public void Hide() {
            AdDebug.Log("AdWebViewIcon--->Hide");

            IsWebView = false;
        }

        [System.Obsolete("非推奨の表示メソッドです。Showを使って下さい。")]
        public void VisibilityOff() {
            Show();
        }

        [System.Obsolete("非推奨の非表示メソッドです。Hideを使って下さい。")]
        public void VisibilityOn() {
            Hide();
        }
    }
}
