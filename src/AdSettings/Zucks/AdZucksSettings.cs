/*
 * Describes Zucks ad frames for the inspector. There are three lists of banner slots (top, bottom
 * and rectangle), each with a tag, account, position and size, plus one interstitial frame.
 * AdInterstitial reads GetInterInfo, and every frame id comes from its BaseAccountInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using AdSettings.Extention;

namespace AdSettings.Zucks
{
	/// <summary>
	/// Zucks広告の設定: 上段・下段バナー、レクタングル、インタースティシャル
	/// </summary>
	[System.Serializable]
	public class AdZucksSettings
	{
		/// <summary>
		/// バナー(レクタングル)一つ分の枠
		/// </summary>
		[System.Serializable]
		public class BannerInfo
		{
			public enum PointType
			{
				UP_CENTER,
				CENTER,
				BOTTOM_CENTER
			}

			public enum SizeType
			{
				/// <summary>
				/// The names give the pixel sizes: 320x50 for a banner and 300x250 for a rectangle.
				/// </summary>
				SIZE_320x50,
				SIZE_300x250
			}

			/// <summary>呼び出しタグ</summary>
			public string name;

			/// <summary>フレームID</summary>
			[SerializeField]
			private BaseAccountInfo アカウント = new BaseAccountInfo();

			[SerializeField]
			private PointType 位置;

			[SerializeField]
			private SizeType サイズ;

			/// <summary>
			/// The id passes straight through from the account object, so a slot's id is whatever
			/// its BaseAccountInfo returns.
			/// </summary>
			public string GetID { get { return アカウント.GetID; } }

			public PointType Point { get { return 位置; } }

			public SizeType Size { get { return サイズ; } }
		}

		/// <summary>
		/// インタースティシャルの枠
		/// </summary>
		[System.Serializable]
		public class InterInfo
		{
			/// <summary>フレームID</summary>
			[SerializeField]
			private BaseAccountInfo アカウント = new BaseAccountInfo();

			public string GetID { get { return アカウント.GetID; } }
		}

		[SerializeField]
		private List<BannerInfo> 上段バナー = new List<BannerInfo>();

		[SerializeField]
		private List<BannerInfo> 下段バナー = new List<BannerInfo>();

		[SerializeField]
		private List<BannerInfo> レクタングル = new List<BannerInfo>();

		/// <summary>
		/// Created up front so that GetInterInfo never returns null before the inspector fills it.
		/// </summary>
		[SerializeField]
		private InterInfo インタースティシャル = new InterInfo();

		public List<BannerInfo> GetTopBannerInfo { get { return 上段バナー; } }

		public List<BannerInfo> GetBottomBannerInfo { get { return 下段バナー; } }

		public List<BannerInfo> GetRectangleInfo { get { return レクタングル; } }

		public InterInfo GetInterInfo { get { return インタースティシャル; } }
	}
}
