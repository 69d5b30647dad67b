using UnityEngine;
using NendUnityPlugin.Common;
using System.Collections.Generic;

namespace AdSettings.Nend
{
	/// <summary>
	/// nend settings: banner lists, icons and two full-screen slots.
	/// </summary>
	[System.Serializable]
	public class AdNendSettings
	{
		/// <summary>
		/// 固定のサイズ情報
		/// </summary>
		public enum BannerSize
		{
			/// <summary>
			/// The names give the width and height in points. The order sets their serialized
			/// values.
			/// </summary>
			SIZE_320x50,
			SIZE_320x100,
			SIZE_300x100,
			SIZE_300x250,
			SIZE_728x90
		}

		/// <summary>
		/// OS別の情報
		/// </summary>
		[System.Serializable]
		public class OSInfo
		{
			[SerializeField]
			protected string apiKey;

			/// <summary>
			/// Stored as an int, and 0 is treated as unset by EditorInit.
			/// </summary>
			[SerializeField]
			protected int spotID;

			public string GetApiKey
			{
				get
				{
					return this.apiKey;
				}
			}

			public int GetSpotID
			{
				get
				{
					return this.spotID;
				}
			}

			public string DebugShow()
			{
				return _DebugShow ("apiKey", apiKey);
			}

			public string DebugSpotID()
			{
				return _DebugShow ("spotID", spotID.ToString ());
			}

			/// <summary>
			/// apikeyの有効性確認
			/// </summary>
			/// <returns>The show.</returns>
			private string _DebugShow(string label, string id)
			{
				// Labelled text for display, or a warning if the value contains a space, newline,
				// tab, comma or period.
				string str = string.Empty;
				//不必要な文字
				if (Ad.Extension.AdExtensions.MultipleContains (id, " ", "\n", "\t", ",", ".")) 
				{
					str = "有効ではない文字が含まれています";
				}
				else
				{
					str = string.Format("{0}：{1}", label, id);
				}
				return str;
			}
		}
		/// <summary>
		/// OS情報
		/// </summary>
		[System.Serializable]
		public class AccountInfo
		{
			/// <summary>
			/// OS別の情報(android)
			/// </summary>
			[SerializeField]
			private OSInfo android;

			/// <summary>
			/// OS別の情報(ios)
			/// </summary>
			[SerializeField]
			private OSInfo ios;

			/// <summary>
			/// OS別の情報
			/// </summary>
			/// <value>The get OS info.</value>
			public OSInfo GetOSInfo
			{
				get
				{
#if UNITY_IOS
					return this.ios;
#else
					return this.android;
#endif
				}
			}
		}

		/// <summary>
		/// ベース
		/// </summary>
		[System.Serializable]
		public class AdBaseInfo
		{
			/// <summary>
			/// リファレンスタグ
			/// </summary>
			[SerializeField]
			private string calltag;

			/// <summary>
			/// アカウント情報
			/// </summary>
			[SerializeField]
			private AccountInfo account;

			/// <summary>
			/// テストモード
			/// </summary>
			[SerializeField]
			protected TestMode testmode;

			/// <summary>
			/// リファレンスタグ
			/// </summary>
			/// <value>The get call tag.</value>
			public string GetCallTag
			{
				get
				{
					return this.calltag;
				}
			}

			/// <summary>
			/// OSごとの情報リスト
			/// </summary>
			/// <value>The get OS info.</value>
			public OSInfo GetOSInfo
			{
				get
				{
					return account.GetOSInfo;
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
					return this.testmode;
				}
			}

			/// <summary>
			/// Always resets test mode to OFF. It warns on a missing ApiKey or a SpotID of 0, using
			/// the old tag in the message, and only then applies the new tag. account must not be
			/// null.
			/// </summary>
			public virtual void EditorInit(string _calltag = "")
			{
				this.testmode = TestMode.OFF;
				if (string.IsNullOrEmpty (account.GetOSInfo.GetApiKey) == true) 
				{
					Debug.LogWarningFormat ("Nend広告[{0}]のApiKeyが無効です！！！確認して下さい！！", this.calltag);
				}
				if (account.GetOSInfo.GetSpotID == 0) 
				{
					Debug.LogWarningFormat ("Nend広告[{0}]のSpotIDが無効です！！！確認して下さい！！", this.calltag);
				}
				if (string.IsNullOrEmpty (_calltag) == false) 
				{
					this.calltag = _calltag;
				}
			}
		}

		/// <summary>
		/// バナー
		/// </summary>
		[System.Serializable]
		public class AdBannerInfo : AdBaseInfo
		{
			[SerializeField]
			private  BannerSize size;

			/// <summary>
			/// 表示先
			/// </summary>
			[SerializeField]
			private List<Gravity> gravitys;

			/// <summary>
			/// 自動
			/// </summary>
			[SerializeField]
			private bool isautomatic;

			/// <summary>
			/// バックグラウンドカラー
			/// </summary>
			[SerializeField]
			private Color backgroundColor;

			/// <summary>
			/// 画面端からのマージン
			/// </summary>
			[SerializeField]
			private Margin margin;

			/// <summary>
			/// New inspector entries start with TOP_CENTER gravity and a black background.
			/// </summary>
			public AdBannerInfo()
			{
				this.gravitys = new List<Gravity>();
				this.gravitys.Add (Gravity.TOP_CENTER);
				this.backgroundColor = Color.black;
			}

			public BannerSize GetBannerSize
			{
				get
				{
					return this.size;
				}
			}

			public Gravity[] GetGravitys
			{
				get
				{
					// Returns a copy, so changes to the array do not reach the settings.
					return this.gravitys.ToArray ();
				}
			}

			public int GetBitGravity
			{
				get
				{
					// ORs every gravity into one flag value.
					return this.GetGravitys.GetBitGravity ();
				}
			}

			public bool GetAutomatic
			{
				get
				{
					return this.isautomatic;
				}
			}

			public Color GetBackgroundColor
			{
				get
				{
					return this.backgroundColor;
				}
			}

			public Margin GetMargin
			{
				get
				{
					return this.margin;
				}
			}
		}

		/// <summary>
		/// マージン情報
		/// </summary>
		[System.Serializable]
		public class Margin
		{
			public float left;
			public float top;
			public float right;
			public float bottom;
		}

		/// <summary>
		/// アイコン
		/// </summary>
		[System.Serializable]
		public class AdIconInfo : AdBaseInfo
		{
			/// <summary>
			/// アイコンの情報
			/// </summary>
			[System.Serializable]
			public class IconInfo
			{
				/// <summary>
				/// アイコン番号
				/// </summary>
				[SerializeField]
				private int tag;

				/// <summary>
				/// 外側からの距離
				/// </summary>
				[SerializeField]
				private Margin margin;

				/// <summary>
				/// アイコンサイズ
				/// </summary>
				[SerializeField]
				private int size = 75;

				/// <summary>
				/// 4アイコン毎に表示される空白要素フラグ
				/// </summary>
				[SerializeField]
				private bool spaceEnabled = true;

				/// <summary>
				/// 下のタイトル呼び出しフラグ
				/// </summary>
				[SerializeField]
				private bool titleVisible = true;

				/// <summary>
				/// タイトルの色
				/// </summary>
				[SerializeField]
				private string titleColor = "#000000";

				/// <summary>
				/// アイコン番号
				/// </summary>
				/// <value>The get tag.</value>
				public int GetTag
				{
					get
					{
						return this.tag;
					}
				}

				public int GetSize
				{
					get
					{
						return this.size;
					}
				}

				public bool GetSpaceEnabled
				{
					get
					{
						return this.spaceEnabled;
					}
				}

				public bool GetTitleVisible
				{
					get
					{
						return this.titleVisible;
					}
				}

				public string GetTitleColor
				{
					get
					{
						return this.titleColor;
					}
				}

				/// <summary>
				/// サイズの変更
				/// </summary>
				public int SetSize
				{
					// This property is write-only. Read the size through GetSize.
					set
					{
						this.size = value;
					}
				}

				public Margin GetMargin
				{
					get
					{
						return this.margin;
					}
				}

			}

			/// <summary>
			/// 自動
			/// </summary>
			[SerializeField]
			private bool isautomatic;

			/// <summary>
			/// アイコン
			/// </summary>
			[SerializeField]
			private List<IconInfo> icons;

			/// <summary>
			/// 自動
			/// </summary>
			/// <value>The get automatic.</value>
			public bool GetAutomatic
			{
				get
				{
					return this.isautomatic;
				}
			}

			/// <summary>
			/// アイコン
			/// </summary>
			/// <value>The get icons.</value>
			public List<IconInfo> GetIcons
			{
				get
				{
					return this.icons;
				}
			}
		}

		/// <summary>
		/// テストモード
		/// </summary>
		public enum TestMode
		{
			/// <summary>
			/// OFF is 0, so it is the serialized default.
			/// </summary>
			OFF,
			ON
		}

		/// <summary>
		/// フルスクリーン
		/// </summary>
		[System.Serializable]
		public class AdFullScreenInfo
		{
			/// <summary>
			/// アカウント情報
			/// </summary>
			[SerializeField]
			private AccountInfo account;

			/// <summary>
			/// テストモード
			/// </summary>
			[SerializeField]
			protected TestMode testmode;

			/// <summary>
			/// OSごとの情報リスト
			/// </summary>
			/// <value>The get OS info.</value>
			public OSInfo GetOSInfo
			{
				get
				{
					return account.GetOSInfo;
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
					return this.testmode;
				}
			}

			/// <summary>
			/// Resets test mode to OFF and warns, without throwing, on a missing ApiKey or a SpotID
			/// of 0.
			/// </summary>
			public void EditorInit()
			{
				this.testmode = TestMode.OFF;
				if (string.IsNullOrEmpty (account.GetOSInfo.GetApiKey) == true) 
				{
					Debug.LogWarning ("NendインタースティシャルのApiKeyが無効です！！！確認して下さい！！");
				}
				if (account.GetOSInfo.GetSpotID == 0) 
				{
					Debug.LogWarning ("NendインタースティシャルのSpotIDが無効です！！！確認して下さい！！");
				}
			}
		}

		/// <summary>
		/// 上段広告
		/// </summary>
		[SerializeField]
		private List<AdBannerInfo> 上段バナー;

		/// <summary>
		/// 下段広告
		/// </summary>
		[SerializeField]
		private List<AdBannerInfo> 下段バナー;

		/// <summary>
		/// レクタングル広告
		/// </summary>
		[SerializeField]
		private List<AdBannerInfo> レクタングル;

		/// <summary>
		/// アイコン広告
		/// </summary>
		[SerializeField]
		private List<AdIconInfo> アイコン;

		/// <summary>
		/// インタースティシャル
		/// </summary>
		[SerializeField]
		private AdFullScreenInfo インタースティシャル;

		/// <summary>
		/// フルスクリン広告
		/// </summary>
		[SerializeField]
		private AdFullScreenInfo フルスクリーンインステ;

		/// <summary>
		/// 上段広告
		/// </summary>
		/// <value>The get top banner info.</value>
		public List<AdBannerInfo> GetTopBannerInfo
		{
			get
			{
				return this.上段バナー;
			}
		}

		/// <summary>
		/// 下段広告
		/// </summary>
		/// <value>The get bottom banner info.</value>
		public List<AdBannerInfo> GetBottomBannerInfo
		{
			get
			{
				return this.下段バナー;
			}
		}

		/// <summary>
		/// レクタングル広告
		/// </summary>
		/// <value>The get rectan info.</value>
		public List<AdBannerInfo> GetRectanInfo
		{
			get
			{
				return this.レクタングル;
			}
		}

		/// <summary>
		/// アイコン広告
		/// </summary>
		/// <value>The get icon info.</value>
		public List<AdIconInfo> GetIconInfo
		{
			get
			{
				return this.アイコン;
			}
		}

		/// <summary>
		/// インタースティシャル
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
		/// フルスクリン広告
		/// </summary>
		/// <value>The get full inter info.</value>
		public AdFullScreenInfo GetFullInterInfo
		{
			get
			{
				return this.フルスクリーンインステ;
			}
		}

		/// <summary>
		/// Banners take tags by index up to the shorter list. Icons keep their own tags because an
		/// empty tag is passed. Both full-screen slots must be present.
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
			アイコン.ForEach ((AdIconInfo info) => 
				{
					info.EditorInit(string.Empty);
				});
			インタースティシャル.EditorInit ();
			フルスクリーンインステ.EditorInit ();
		}
	}

	public static class NendAdExtention
    {
		/// <summary>
		/// Combines gravity flags with bitwise OR. Duplicates do not change the result, and an
		/// empty array gives 0.
		/// </summary>
		public static int GetBitGravity(this Gravity[] _this)
		{
			int returnvalue = 0;
	        for (int i = 0; i < _this.Length; i++)
	        {
				returnvalue = returnvalue|(int)_this[i];
	        }
			return returnvalue;
	    }
	}
}
