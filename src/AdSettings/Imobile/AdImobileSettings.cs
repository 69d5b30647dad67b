using UnityEngine;
using System;
using System.Collections.Generic;

namespace AdSettings.Imobile
{
	/// <summary>
	/// i-mobile settings: partner and media IDs, inline slots and four full-screen slots.
	/// </summary>
	[System.Serializable]
	public class AdImobileSettings
	{
		[Serializable]
		public class AdBaseInfo
		{
			/// <summary>
			/// リファレンスタグ
			/// </summary>
			[SerializeField]
			protected string 呼び出しタグ;

			/// <summary>
			/// アカウントID
			/// </summary>
			[SerializeField]
			protected AccountInfo アカウント;

			/// <summary>
			/// テストモード
			/// </summary>
			[SerializeField]
			protected TestMode テストモード;

			/// <summary>
			/// リファレンスタグ
			/// </summary>
			/// <value>The get call tag.</value>
			public string GetCallTag
			{
				get
				{
					return this.呼び出しタグ;
				}
			}

			/// <summary>
			/// アカウントID
			/// </summary>
			/// <value>The get media I.</value>
			public string GetSpotID
			{
				get
				{
					return アカウント.GetID;
				}
			}

			/// <summary>
			/// テストモード
			/// </summary>
			/// <value>The gets TestMode.</value>
			public TestMode GetTestMode
			{
				get
				{
					return this.テストモード;
				}
			}

			/// <summary>
			/// Always resets test mode to OFF, even when no tag is given. The tag is replaced only
			/// if the new one is not empty.
			/// </summary>
			public virtual void EditorInit(string _calltag = "")
			{
				this.テストモード = TestMode.OFF;
				if (string.IsNullOrEmpty(_calltag) == false)
				{
					this.呼び出しタグ = _calltag;
				}
			}
		}

		/// <summary>
		/// インラインで表示する広告(バナー、インフォ)
		/// </summary>
		[Serializable]
		public class AdInlineInfo : AdBaseInfo
		{
			/// <summary>
			/// Horizontal and vertical alignment are passed as the plugin's own enum types.
			/// </summary>
			[SerializeField]
			private IMobileSdkAdsUnityPlugin.AdAlignPosition 水平方向;
			[SerializeField]
			private IMobileSdkAdsUnityPlugin.AdValignPosition 垂直方向;

			public IMobileSdkAdsUnityPlugin.AdAlignPosition GetAdAlign
			{
				get
				{
					return this.水平方向;
				}
			}

			public IMobileSdkAdsUnityPlugin.AdValignPosition GetAdValign
			{
				get
				{
					return this.垂直方向;
				}
			}
		}

		/// <summary>
		/// フルスクリーンで表示する広告(ポップアップ、裏型フルスクリーンビデオ)
		/// </summary>
		[Serializable]
		public class AdFullScreenInfo
		{
			/// <summary>
			/// アカウントID
			/// </summary>
			[SerializeField]
			protected AccountInfo アカウント;

			/// <summary>
			/// テストモード
			/// </summary>
			[SerializeField]
			protected TestMode テストモード;

			/// <summary>
			/// アカウントID
			/// </summary>
			/// <value>The get media I.</value>
			public string GetSpotID
			{
				get
				{
					return アカウント.GetID;
				}
			}

			/// <summary>
			/// テストモード
			/// </summary>
			/// <value>The gets TestMode.</value>
			public TestMode GetTestMode
			{
				get
				{
					return this.テストモード;
				}
			}

			/// <summary>
			/// Resets test mode to OFF. Full-screen slots have no tag to set.
			/// </summary>
			public virtual void EditorInit()
			{
				テストモード = TestMode.OFF;
			}
		}

		/// <summary>
		/// パートナーID
		/// </summary>
		[SerializeField]
		private string パートナーID;

		/// <summary>
		/// メディアID
		/// </summary>
		[SerializeField]
		private AccountInfo メディアID;

		/// <summary>
		/// 上段バナー広告
		/// </summary>
		[SerializeField]
		private List<AdInlineInfo> 上段バナー;

		/// <summary>
		/// 下段バナー広告
		/// </summary>
		[SerializeField]
		private List<AdInlineInfo> 下段バナー;

		/// <summary>
		/// レクタング広告
		/// </summary>
		[SerializeField]
		private List<AdInlineInfo> レクタングル;

		/// <summary>
		/// インタースティシャル広告(unmovieと同じだが、動画が無い時でも表示されるので優先度が高い)
		/// </summary>
		[SerializeField]
		private AdFullScreenInfo インタースティシャル;

		/// <summary>
		/// テキストポップアップ広告(ポップアップ広告形式のテキスト広告)
		/// </summary>
		[SerializeField]
		private AdFullScreenInfo テキストポップアップ;

		/// <summary>
		/// インフォ広告(インフォ型の遊べるリストなどが表示される広告)
		/// </summary>
		[SerializeField]
		private AdFullScreenInfo ウォール;

		/// <summary>
		/// ビッグインタースティシャル広告(タイトル、ロゴ、メインビジュアル、説明文が表示される横型の広告)
		/// </summary>
		[SerializeField]
		private AdFullScreenInfo ビッグインタースティシャル;

		/// <summary>
		/// パートナーID
		/// </summary>
		public string GetPartnerID
		{
			get
			{
				return パートナーID;
			}
		}

		/// <summary>
		/// メディアID
		/// </summary>
		public string GetMediaID
		{
			get
			{
				return メディアID.GetID;
			}
		}

		/// <summary>
		/// 上段バナー広告データ
		/// </summary>
		public List<AdInlineInfo> GetTopBannerInfo
		{
			get
			{
				return 上段バナー;
			}
		}

		/// <summary>
		/// 下段バナー広告データ
		/// </summary>
		public List<AdInlineInfo> GetBottomBannerInfo
		{
			get
			{
				return 下段バナー;
			}
		}

		/// <summary>
		/// レクタングル広告のデータ
		/// </summary>
		public List<AdInlineInfo> GetRectanInfo
		{
			get
			{
				return レクタングル;
			}
		}

		/// <summary>
		/// インタースティシャル広告(unmovieと同じだが、動画が無い時でも表示されるので優先度が高い)
		/// </summary>
		public AdFullScreenInfo GetInterstitialInfo
		{
			get
			{
				return this.インタースティシャル;
			}
		}

		/// <summary>
		/// テキストポップアップ広告(ポップアップ広告形式のテキスト広告)
		/// </summary>
		public AdFullScreenInfo GetTextPopupInfo
		{
			get
			{
				return this.テキストポップアップ;
			}
		}

		/// <summary>
		/// インフォ広告(インフォ型の遊べるリストなどが表示される広告)
		/// </summary>
		public AdFullScreenInfo GetWallInfo
		{
			get
			{
				return this.ウォール;
			}
		}

		/// <summary>
		/// ビッグインタースティシャル広告(タイトル、ロゴ、メインビジュアル、説明文が表示される横型の広告)
		/// </summary>
		public AdFullScreenInfo GetBigInterInfo
		{
			get
			{
				return this.ビッグインタースティシャル;
			}
		}

		/// <summary>
		/// Banner lists take tags by index, up to the shorter list. Every full-screen slot is then
		/// forced to test mode OFF, so none of them may be null.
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
			インタースティシャル.EditorInit ();
			テキストポップアップ.EditorInit ();
			ウォール.EditorInit ();
			ビッグインタースティシャル.EditorInit ();
		}

		/// <summary>
		/// テストモード
		/// </summary>
		public enum TestMode
		{
			/// <summary>
			/// OFF is first, so a freshly serialized slot starts with test mode off.
			/// </summary>
			OFF,
			ON
		}
	}
}
