using UnityEngine;
using System.Collections.Generic;

namespace AdSettings.Five
{
	/// <summary>
	/// Five settings: app info, rectangle slots and one interstitial.
	/// </summary>
	[System.Serializable]
	public class AdFiveSettings
	{
		/// <summary>
		/// 広告の情報
		/// </summary>
		[System.Serializable]
		public class AdInfo
		{
			/// <summary>
			/// android
			/// </summary>
			[SerializeField]protected string android;
			/// <summary>
			/// ios
			/// </summary>
			[SerializeField]protected string ios;
            /// <summary>
            /// Defaults to true for slots newly added in the inspector.
            /// </summary>
            [SerializeField]
			protected bool iscreate = true;

            public bool IsCreate
            {
                get
                {
                    return this.iscreate;
                }
            }

            /// <summary>
            /// SlotID
            /// </summary>
            /// <value>The get ID.</value>
			public string GetSlotID
			{
				get
				{
#if UNITY_IOS
					return ios;
#else
					return android;
#endif
				}
			}
            /// <summary>
            /// (確認用)スロットID
            /// </summary>
            /// <returns>The slot ID.</returns>
            public string DebugSlotID()
            {
                // Returns a warning text instead of the ID if it contains a space, newline, tab,
                // comma or period. Otherwise it returns a labelled ID for display. The ID is never
                // altered.
                string str = string.Empty;
                //不必要な文字
                if (Ad.Extension.AdExtensions.MultipleContains(GetSlotID.ToString(), " ", "\n", "\t", ",", "."))
                {
                    str = "有効ではない文字が含まれています";
                }
                else
                {
                    str = Ad.Extension.AdExtensions.StringBuild("SlotID：", GetSlotID);
                }
                return str;
            }
        }

        /// <summary>
        /// ファイブ広告のアカウント情報
        /// </summary>
        [System.Serializable]
		public class OSInfo
		{
            /// <summary>
            /// android
            /// </summary>
			[SerializeField]protected string android;
            /// <summary>
            /// ios
            /// </summary>
			[SerializeField]protected string ios;
            /// <summary>
            /// テスト広告かどうか
            /// </summary>
			[SerializeField]protected bool istestmode;

            /// <summary>
            /// テスト広告かどうか
            /// </summary>
            /// <value><c>true</c> if this instance is test mode; otherwise, <c>false</c>.</value>
			public bool IsTestMode
			{
				// Reports the inspector flag as stored.
				get
				{
					return this.istestmode;
				}
			}

            /// <summary>
            /// アプリケーションID
            /// </summary>
            /// <value>The identifier.</value>
			public string ID
			{
				get
				{
#if UNITY_IOS
					return ios;
#else
					return android;
#endif
				}
			}

            /// <summary>
            /// (確認用)アプリケーションID
            /// </summary>
            /// <returns>The application I.</returns>
            public string DebugAppID()
			{
				// Same check as the slot ID: bad characters give the warning text, otherwise a
				// labelled ID.
				string str = string.Empty;
				//不必要な文字
				if (Ad.Extension.AdExtensions.MultipleContains (ID.ToString (), " ", "\n", "\t", ",", "."))
				{
					str = "有効ではない文字が含まれています";
				}
				else
				{
					str = Ad.Extension.AdExtensions.StringBuild("AppID：", ID);
				}
				return str;
			}
		}


        /// <summary>
        /// リッチメディア広告のデータ
        /// </summary>
        [System.Serializable]
		public class RectanInfo
		{
            /// <summary>
            /// The first four values are numbered explicitly. BOTTOM_CENTER follows as 4.
            /// </summary>
            public enum Point
            {
                TOP_CENTER = 0,
                HALF_TOP_CENTER = 1,
                CENTER = 2,
                HALF_BOTTOM_CENTER = 3,
                BOTTOM_CENTER,
            }

            /// <summary>
            /// 検索するTag
            /// </summary>
			[SerializeField]
			private string seartchtag;

            /// <summary>
            /// 広告情報
            /// </summary>
			[SerializeField]
			private AdInfo info;

			[SerializeField]
			private Point point;

            /// <summary>
            /// 検索するTag
            /// </summary>
            /// <value>The get seartch tag.</value>
			public string GetTag
			{
				get
				{
					return this.seartchtag;
				}
			}

            /// <summary>
            /// 広告情報
            /// </summary>
            /// <value>The get data.</value>
			public AdInfo GetData
			{
				get
				{
					return this.info;
				}
			}

			public Point GetPoint
			{
				get
				{
					return this.point;
				}
			}
		}

		/// <summary>
		/// インタースティシャル広告(全面広告)
		/// </summary>
		[System.Serializable]
		public class InterInfo : AdInfo
		{
            /// <summary>
            /// ポートレート、ランドスケープ
            /// </summary>
			public enum Orientation
			{
				PORTRAIT,
				LANDSCAPE
			}

            /// <summary>
            /// 表示形態
            /// </summary>
			[SerializeField]
			private Orientation orientation;

			/// <summary>
			/// Maps the inspector orientation to Five's format. Any value other than LANDSCAPE
			/// yields the portrait interstitial.
			/// </summary>
			public FiveAdFormat GetOrientation
			{
				get
				{
					FiveAdFormat format = FiveAdFormat.INTERSTITIAL_PORTRAIT;
					if(orientation == Orientation.LANDSCAPE)
					{
						format = FiveAdFormat.INTERSTITIAL_LANDSCAPE;
					}
					return format;
				}
			}
		}

		/// <summary>
		/// Hidden from the inspector. It only records foldout state.
		/// </summary>
		[HideInInspector]
		public bool isfoldout;

        /// <summary>
        /// OS情報
        /// </summary>
		[SerializeField]
		private OSInfo appid;

        /// <summary>
        /// 横型の広告配置データ(スマートバナー、レクタングル)
        /// </summary>
		[SerializeField]
		private List<RectanInfo> レクタングル;

		[SerializeField]
		private InterInfo インタースティシャル;

        /// <summary>
        /// OSによって代わるIDを取得する
        /// </summary>
        /// <value>The get app info.</value>
		public OSInfo GetAppInfo
		{
			get
			{
				return this.appid;
			}
		}

        /// <summary>
        /// 広告のデータリスト
        /// </summary>
        /// <value>The get rectans info.</value>
		public List<RectanInfo> GetRectansInfo
		{
			get
			{
				return this.レクタングル;
			}
		}

		public InterInfo GetInterInfo
		{
			get
			{
				return this.インタースティシャル;
			}
		}
	}
}
