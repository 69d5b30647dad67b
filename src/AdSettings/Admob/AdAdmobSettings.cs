using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace AdSettings.Admob
{
	/// <summary>
	/// All AdMob settings: test devices, three banner lists and one interstitial.
	/// </summary>
	[System.Serializable]
	public class AdAdmobSettings
	{
		/// <summary>
		/// テストデバイスID
		/// </summary>
		[SerializeField]
		private List<string> テスト端末ID;

		/// <summary>
		/// 上段バナー広告(TOP)
		/// </summary>
		[SerializeField]
		private List<AdBaseBanner> 上段バナー;
		/// <summary>
		/// 下段バナー広告(CENTER/BOTTOM_CENTER)
		/// </summary>
		[SerializeField]
		private List<AdBaseBanner> 下段バナー;
		/// <summary>
		/// レクタングル(MEDIUM_RECTANGLE)
		/// </summary>
		[SerializeField]
		private List<AdBaseBanner> レクタングル;

		/// <summary>
		/// インタースティシャル(ビッグなポップアップ)
		/// </summary>
		[SerializeField]
		private AdFullScreenInfo インタースティシャル;

		/// <summary>
		/// テストデバイスID
		/// </summary>
		public string[] GetTestIDInfo {
			get {
				// Null and empty entries are dropped, so blank inspector rows never reach
				// AddTestDevice. Example: {"a", "", null} gives {"a"}.
				var ids = from id in テスト端末ID where string.IsNullOrEmpty (id) == false select id;
				return ids.ToArray ();
			}
		}

		/// <summary>
		/// get top banner ad list
		/// </summary>
		/// <value>The get top banner info.</value>
		public List<AdBaseBanner> GetTopBannerInfo
		{
			get
			{
				return this.上段バナー;
			}
		}

		/// <summary>
		/// get bottom banner ad list
		/// </summary>
		/// <value>The get bottom banner info.</value>
		public List<AdBaseBanner> GetBottomBannerInfo
		{
			get{
				return this.下段バナー;
			}
		}

		/// <summary>
		/// get rectangle ad list
		/// </summary>
		/// <value>The get rectangle info.</value>
		public List<AdBaseBanner> GetRectangleInfo
		{
			get
			{
				return this.レクタングル;
			}
		}

		/// <summary>
		/// get interstitial big popup ad data
		/// </summary>
		/// <value>The get interstitial info.</value>
		public AdFullScreenInfo GetInterstitialInfo
		{
			get
			{
				return this.インタースティシャル;
			}
		}

		/// <summary>
		/// Tags are paired with list entries by index. Only the shorter of the two lists is walked,
		/// so extra tags or extra entries are left untouched. Example: 3 banners with 2 tags sets
		/// the first 2.
		/// </summary>
		public void EditorInit(List<string>topbanners, List<string>bottombanners, List<string>rectangles)
		{
			for (int i = 0; i < 上段バナー.Count && i < topbanners.Count; i++) 
			{
				上段バナー [i].EditorInit (topbanners [i]);
			}
			for (int i = 0; i < 下段バナー.Count && i < bottombanners.Count; i++) 
			{
				下段バナー [i].EditorInit (bottombanners[i]);
			}
			for (int i = 0; i < レクタングル.Count && i < rectangles.Count; i++) 
			{
				レクタングル [i].EditorInit (rectangles[i]);
			}
		}
	}
}
