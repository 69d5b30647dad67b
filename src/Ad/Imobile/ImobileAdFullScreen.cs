/*
 * Registers one full-screen i-mobile spot chosen by AdType and shows it on request. SetSettings
 * must run before Show so that the spot id is set.
 */
using UnityEngine;

namespace Ad.Imobile
{
	using AdSettings.Imobile;

	/// <summary>
	/// i-mobileの全画面広告一つ分(インタースティシャル、テキストポップアップ、ウォール)
	/// </summary>
	public class ImobileAdFullScreen : MonoBehaviour
	{
		/// <summary>AdImobileSettingsのどの全画面枠を使うか</summary>
		public enum AdType
		{
			Interstitial,
			TextPopup,
			Wall
		}

		private string spotid;

		public void SetSettings(AdType type, AdImobileSettings settings)
		{
			// The interstitial spot is the default pick, so every type other than TextPopup or
			// Wall uses it.
			AdImobileSettings.AdFullScreenInfo info = settings.GetInterstitialInfo;
			if (type == AdType.TextPopup) info = settings.GetTextPopupInfo;
			else if (type == AdType.Wall) info = settings.GetWallInfo;
			spotid = info.GetSpotID;
			IMobileSdkAdsUnityPlugin.registerFullScreen(settings.GetPartnerID, settings.GetMediaID, spotid);
		}

		public void Show()
		{
			IMobileSdkAdsUnityPlugin.show(spotid);
		}
	}
}
