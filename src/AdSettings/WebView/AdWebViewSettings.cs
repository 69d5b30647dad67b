/*
 * Holds the inspector-edited layout of WebView ads as four lists of slots: top banners, bottom
 * banners, rectangles and icons. Each slot names its tag, mode, automatic display and screen
 * margin, and banner slots add a gravity. The getters return the lists themselves.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AdSettings.WebView
{
	/// <summary>
	/// WebView広告の設定: 上段・下段バナー、レクタングル、アイコン
	/// </summary>
	[System.Serializable]
	public class AdWebViewSettings
	{
		/// <summary>
		/// バナーの向き。TOPとCENTER以外は下に出る。CUSTOMのレクタングルはAdRectBaseの範囲に置く
		/// </summary>
		public enum Gravity
		{
			TOP,
			BOTTOM,
			CENTER,
			CUSTOM
		}

		/// <summary>
		/// 表示モード。IconTrapは別サーバの脱出ゲームアイコン
		/// </summary>
		public enum Mode
		{
			Normal,
			IconTrap
		}

		/// <summary>
		/// 画面の各端からの距離(ピクセル)
		/// </summary>
		[System.Serializable]
		public class Margin
		{
			[SerializeField]
			private int left;
			[SerializeField]
			private int top;
			[SerializeField]
			private int right;
			[SerializeField]
			private int bottom;

			/// <summary>
			/// With this constructor all four margins are 0, so Width and Height equal the screen
			/// size. With left 20 and right 20 on a 1080-pixel-wide screen, Width is 1040. Margins
			/// larger than the screen make Width or Height negative.
			/// </summary>
			public Margin()
			{
			}

			public Margin(int left, int top, int right, int bottom)
			{
				SetMargin(left, top, right, bottom);
			}

			public int Left { get { return left; } set { left = value; } }
			public int Top { get { return top; } set { top = value; } }
			public int Right { get { return right; } set { right = value; } }
			public int Bottom { get { return bottom; } set { bottom = value; } }

			/// <summary>マージンの内側の幅</summary>
			public int Width { get { return Screen.width - left - right; } }

			/// <summary>マージンの内側の高さ</summary>
			public int Height { get { return Screen.height - top - bottom; } }

			public void SetMargin(int left, int top, int right, int bottom)
			{
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}

			public override string ToString()
			{
				// A default margin formats as left:0 top:0 right:0 bottom:0.
				return string.Format("left:{0} top:{1} right:{2} bottom:{3}", left, top, right, bottom);
			}
		}

		/// <summary>
		/// 一つの広告枠
		/// </summary>
		[System.Serializable]
		public class AdInfo
		{
			/// <summary>呼び出しタグ</summary>
			public string name;

			/// <summary>
			/// Mode feeds TypeToString, which is the enum name as text; for example, IconTrap gives
			/// "IconTrap".
			/// </summary>
			public Mode mode;

			/// <summary>自動表示</summary>
			public bool automaticDisplay;

			/// <summary>
			/// Initialised so that a slot never has a null margin before the inspector fills it.
			/// </summary>
			public Margin margin = new Margin();

			/// <summary>URLのtypeパラメータ</summary>
			public string TypeToString { get { return mode.ToString(); } }
		}

		[System.Serializable]
		public class BannerInfo : AdInfo
		{
			/// <summary>
			/// Only banners and rectangles carry a gravity; icons use just the margin.
			/// </summary>
			public Gravity gravity;
		}

		[System.Serializable]
		public class IconInfo : AdInfo
		{
		}

		/// <summary>
		/// 上段バナー広告
		/// </summary>
		[SerializeField]
		private List<BannerInfo> 上段バナー = new List<BannerInfo>();

		/// <summary>
		/// 下段バナー広告
		/// </summary>
		[SerializeField]
		private List<BannerInfo> 下段バナー = new List<BannerInfo>();

		/// <summary>
		/// レクタングル広告
		/// </summary>
		[SerializeField]
		private List<BannerInfo> レクタングル = new List<BannerInfo>();

		/// <summary>
		/// アイコン広告
		/// </summary>
		[SerializeField]
		private List<IconInfo> アイコン = new List<IconInfo>();

		/// <summary>
		/// The list itself is returned, so callers see and change the serialized entries.
		/// </summary>
		public List<BannerInfo> GetTopBannerInfo { get { return 上段バナー; } }

		public List<BannerInfo> GetBottomBannerInfo { get { return 下段バナー; } }

		public List<BannerInfo> GetRectangleInfo { get { return レクタングル; } }

		public List<IconInfo> GetIconInfo { get { return アイコン; } }
	}
}
