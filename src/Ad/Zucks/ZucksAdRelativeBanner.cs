/*
 * Configures a banner ad from settings. It translates the position and size enums into the base
 * banner's fields and subscribes handlers that log load results and flag taps. Init only sets
 * fields and subscribes handlers.
 */
using System;
using UnityEngine;
using Ad;
using ZucksAdNetwork;

namespace Ad.Zucks {

    using AdSettings.Zucks;

	public class ZucksAdRelativeBanner : ZucksAdNetwork.ZucksAdNetworkBanner {

		public void Init(AdZucksSettings.BannerInfo data) {
			frameId = data.GetID;

            //座標
            switch (data.Point)
            {
                // Every listed position centres x horizontally; a Point value not listed leaves x
                // and y at their existing values.
                case AdZucksSettings.BannerInfo.PointType.UP_CENTER:
                    x = PositionX.CENTER;
                    y = PositionY.TOP;
                    break;
                case AdZucksSettings.BannerInfo.PointType.CENTER:
                    x = PositionX.CENTER;
                    y = PositionY.MIDDLE;
                    break;
                case AdZucksSettings.BannerInfo.PointType.BOTTOM_CENTER:
                    x = PositionX.CENTER;
                    y = PositionY.BOTTOM;
                    break;
            }

            //size
            switch (data.Size)
            {
                // Only these two sizes are mapped; any other SizeType leaves adSizeType unchanged.
                case AdZucksSettings.BannerInfo.SizeType.SIZE_320x50:
                    adSizeType = AdSizeType.BANNER;
                    break;
                case AdZucksSettings.BannerInfo.SizeType.SIZE_300x250:
                    adSizeType = AdSizeType.RECTANGLE_BANNER;
                    break;
            }

            // .NET event handlers
            OnReceiveAd += HandleReceiveAd;
            OnTapAd += HandleTapAd;
            OnFailAd += HandleFailAd;
        }

        /// <summary>
        /// These handlers log through UnityEngine.Debug directly, so the AdDebug switch does not
        /// gate them.
        /// </summary>
        void HandleReceiveAd(object sender, EventArgs e)
        {
            Debug.Log("広告情報ロード完了");
        }

        void HandleTapAd(object sender, EventArgs e)
        {
            Debug.Log("広告タップ");
            // A tap sets the shared static flag on AdInterstitial; nothing in this class clears
            // it.
            AdInterstitial.IsExclusion = true;
        }

        void HandleFailAd(object sender, EventArgs e)
        {
            Debug.Log("広告情報ロードエラー");
        }
	}
}
