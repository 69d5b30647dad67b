/*
 * Bridges C# to the ad network's Android classes. Each Android manager creates the Java ad object
 * and is itself an AndroidJavaProxy for a Java listener interface. It passes itself into the Java
 * load call, so Java invokes its lower-case methods, which raise the matching C# events. Events
 * start with an empty delegate, so raising them needs no null check. DummyZucksBannerManager only
 * logs and never raises its events.
 */
using System;
using UnityEngine;

namespace ZucksAdNetwork {
    internal class AndroidZucksBannerManager : AndroidJavaProxy, IZucksBannerManager {
        private AndroidJavaObject banner;

        public event EventHandler<EventArgs> OnReceiveAd = delegate {
        };

        public event EventHandler<EventArgs> OnTapAd = delegate {
        };

        public event EventHandler<EventArgs> OnFailAd = delegate {
        };

        /// <summary>
        /// The base constructor names the Java interface this proxy implements; Java reaches
        /// onReceiveAd, onTapAd and onFailure by method name, so renaming them breaks delivery.
        /// </summary>
        public AndroidZucksBannerManager() : base("net.zucks.unity.UnityAdBannerListener") {
            banner = new AndroidJavaObject("net.zucks.unity.ZucksUnityAdBanner");
        }

        public void LoadBanner(string frameId, PositionX x, PositionY y, AdSizeType adSizeType, bool sizeAdjust, string unityVersion, string pluginVersion) {
            // x and y are sent as their integer enum values, and this manager is passed as the
            // listener that receives the callbacks.
            banner.Call("showBanner", frameId, (int)x, (int)y, this, sizeAdjust, unityVersion, pluginVersion);
        }

        public void HideBanner() {
            banner.Call("hideBanner");
        }

        public void DestroyBanner() {
            banner.Call("destroyBanner");
            // After this, any further call on this manager throws NullReferenceException, so
            // destroying must come last.
            banner = null;
        }

        public void onReceiveAd() {
            OnReceiveAd(this, EventArgs.Empty);
        }

        public void onTapAd() {
            OnTapAd(this, EventArgs.Empty);
        }

        public void onFailure() {
            OnFailAd(this, EventArgs.Empty);
        }
    }

    public class AndroidZucksInterstitialManager : AndroidJavaProxy, IZucksInterstitialManager {

        private AndroidJavaObject interstitial;

        public event EventHandler<EventArgs> OnReceiveAd = delegate {
        };

        public event EventHandler<EventArgs> OnLoadFailAd = delegate {
        };

        public event EventHandler<EventArgs> OnShowAd = delegate {
        };

        public event EventHandler<EventArgs> OnShowFailAd = delegate {
        };

        public event EventHandler<EventArgs> OnCancelDisplayRate = delegate {
        };

        public event EventHandler<EventArgs> OnTapAd = delegate {
        };

        public event EventHandler<EventArgs> OnDismissAd = delegate {
        };

        public AndroidZucksInterstitialManager() : base("net.zucks.unity.UnityAdInterstitialListener") {
            interstitial = new AndroidJavaObject("net.zucks.unity.ZucksUnityAdInterstitial");
        }

        public void LoadIntetrstitial(string frameId, string unityVersion, string pluginVersion) {
            interstitial.Call("loadInterstitial", frameId, this, unityVersion, pluginVersion);
        }

        public void ShowInterstitial() {
            interstitial.Call("showInterstitial");
        }

        public void DismissInterstitial() {
            interstitial.Call("dismissInterstitial");
        }

        public void DestroyInterstitial() {
            interstitial.Call("dismissInterstitial");
            // Clears the Java reference; any later Load, Show or Dismiss call on this manager then
            // throws NullReferenceException.
            interstitial = null;
        }

        public void onReceiveAd() {
            OnReceiveAd(this, EventArgs.Empty);
        }

        public void onLoadFailAd() {
            OnLoadFailAd(this, EventArgs.Empty);
        }

        public void onShowAd() {
            OnShowAd(this, EventArgs.Empty);
        }

        public void onShowFailAd() {
            OnShowFailAd(this, EventArgs.Empty);
        }

        public void onCancelDisplayRate() {
            OnCancelDisplayRate(this, EventArgs.Empty);
        }

        public void onTapAd() {
            OnTapAd(this, EventArgs.Empty);
        }

        public void onDismissAd() {
            OnDismissAd(this, EventArgs.Empty);
        }
    }

    public class DummyZucksBannerManager : IZucksBannerManager {
        public event EventHandler<EventArgs> OnReceiveAd = delegate {
        };

        public event EventHandler<EventArgs> OnTapAd = delegate {
        };

        public event EventHandler<EventArgs> OnFailAd = delegate {
        };

        public void LoadBanner(string frameId, PositionX x, PositionY y, AdSizeType adSizeType, bool sizeAdjust, string unityVersion, string pluginVersion) {
            // Dummy calls have no Java side, so OnReceiveAd, OnTapAd and OnFailAd never fire for
            // code using this manager.
            Debug.Log("Dummy Load Banner");
        }

        public void HideBanner() {
            Debug.Log("Dummy Hide Banner");
        }

        public void DestroyBanner() {
            Debug.Log("Dummy Destroy Banner");
        }
    }
}
