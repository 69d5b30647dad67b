/*
 * Wraps one inline i-mobile spot. A Set...Settings call stores the spot, type and alignment and
 * registers the spot with the plugin, so it must come before Show. The first Show creates the ad
 * and keeps the plugin's view id. Later Show and Hide calls only toggle that view's visibility.
 */
using UnityEngine;

namespace Ad.Imobile
{
	using AdSettings.Imobile;

	/// <summary>
	/// i-mobileのインライン広告(バナー、レクタングル)一つ分。最初のShowで表示し、以後は表示を切り替える
	/// </summary>
	public class ImobileAdBanner : MonoBehaviour
	{
		private string spotid;
		private IMobileSdkAdsUnityPlugin.AdType adtype;
		private IMobileSdkAdsUnityPlugin.AdAlignPosition align;
		private IMobileSdkAdsUnityPlugin.AdValignPosition valign;

		/// <summary>表示した広告のID(まだ表示していなければ-1)</summary>
		private int adviewid = -1;

		/// <summary>バナーの設定</summary>
		public void SetBannerSettings(AdImobileSettings settings, AdImobileSettings.AdInlineInfo info)
		{
			SetSettings(settings, info, IMobileSdkAdsUnityPlugin.AdType.BANNER);
		}

		/// <summary>レクタングルの設定</summary>
		public void SetRectanSettings(AdImobileSettings settings, AdImobileSettings.AdInlineInfo info)
		{
			SetSettings(settings, info, IMobileSdkAdsUnityPlugin.AdType.MEDIUM_RECTANGLE);
		}

		private void SetSettings(AdImobileSettings settings, AdImobileSettings.AdInlineInfo info, IMobileSdkAdsUnityPlugin.AdType type)
		{
			spotid = info.GetSpotID;
			adtype = type;
			align = info.GetAdAlign;
			valign = info.GetAdValign;
			IMobileSdkAdsUnityPlugin.registerInline(settings.GetPartnerID, settings.GetMediaID, spotid);
		}

		public void Show()
		{
			// A negative id means no view exists yet. So Hide before the first Show does nothing,
			// and the first Show builds the view instead of toggling it.
			if (adviewid < 0)
			{
				adviewid = IMobileSdkAdsUnityPlugin.show(spotid, adtype, align, valign);
				return;
			}
			IMobileSdkAdsUnityPlugin.setVisibility(adviewid, true);
		}

		public void Hide()
		{
			if (adviewid >= 0) IMobileSdkAdsUnityPlugin.setVisibility(adviewid, false);
		}
	}
}
