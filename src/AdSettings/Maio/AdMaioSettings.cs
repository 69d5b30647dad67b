/*
 * Holds maio settings for the inspector. The account has an Android entry and an iOS entry, and
 * each entry holds a media ID, a main spot ID and a list of extra spot IDs with tags.
 * GetOtherSpotID picks an extra spot ID by its tag. The static Replace removes unwanted characters
 * from a string in place.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AdSettings.Maio
{
	[System.Serializable]
	public class AdMaioSettings
	{
		/// <summary>
		/// スポット情報
		/// </summary>
		[System.Serializable]
		public class SpotObj
		{
			/// <summary>
			/// 検索するタグ
			/// </summary>
			public string tag;

			/// <summary>
			/// スポットID
			/// </summary>
			public string spotid;
		}

		[System.Serializable]
		public class AdInfo
		{
			/// <summary>
			/// メディアID
			/// </summary>
			[SerializeField]
			private string mediaid;

			/// <summary>
			/// spotid、表示したいspotIDをいれる
			/// </summary>
			[SerializeField]
			private string spotid;

			/// <summary>
			/// その他のSpotIDリスト
			/// </summary>
			[SerializeField]
			private List<SpotObj> otherspotid;

			/// <summary>
			/// メディアID
			/// </summary>
			/// <value>The get media I.</value>
			public string GetMediaID
			{
				get
				{
					// When this getter cleans the ID, it writes the result back into the
					// serialized field, so reading the ID can change the stored value.
					if (MyExtention.MultipleContains (mediaid, " ", "\n", "\t", ",", ".")) 
					{
						mediaid = mediaid.Replace (" ", string.Empty);
					}
					return mediaid;
				}
			}

			/// <summary>
			/// spotid、表示したいspotIDをいれる
			/// </summary>
			/// <value>The get spot I.</value>
			public string GetSpotID
			{
				get
				{
					if (MyExtention.MultipleContains (spotid, " ", "\n", "\t", ",", ".")) 
					{
						spotid = spotid.Replace (" ", string.Empty);
					}
					return spotid;
				}
			}

			public List<SpotObj> GetOtherSpotID
			{
				get
				{
					return this.otherspotid;
				}
			}
		}

		/// <summary>
		/// Maio広告のアカウント情報
		/// </summary>
		[System.Serializable]
		public class AccountInfo
		{
			/// <summary>
			/// android
			/// </summary>
			[SerializeField]
			private AdInfo android;

			/// <summary>
			/// ios
			/// </summary>
			[SerializeField]
			private AdInfo ios;

			//メディアID
			public string GetMediaID
			{
				get
				{
					return android.GetMediaID;
				}
			}

			//スポットアイディー
			public string GetSpotID
			{
				get
				{
					return android.GetSpotID;
				}
			}

			/// <summary>
			/// 別のスポットID
			/// </summary>
			/// <value>The get spot I.</value>
			public string GetOtherSpotID(string spottag)
			{
				// This literal is returned when no entry matches the tag. If tags repeat, the last
				// match wins: with tags a, b, a, a lookup for a returns the third spot ID.
				string other = "DemoPublisherSpot";

				for (int i = 0; i < this.android.GetOtherSpotID.Count; i++) 
				{
					if (android.GetOtherSpotID[i].tag == spottag) 
					{
						other = android.GetOtherSpotID [i].spotid;
					}
				}
				return other;
			}
		}

		[SerializeField]
		protected AccountInfo アカウント;

		public AccountInfo GetAccount
		{
			get
			{
				return this.アカウント;
			}
		}

		/// <summary>
		/// Removes spaces, newlines, tabs, commas and periods from the referenced string, so "
		/// 12.3,4" becomes "1234". A null string throws.
		/// </summary>
		static public void Replace(ref string str)
		{
			str = str.Replace (" ", string.Empty);
			str = str.Replace ("\n", string.Empty);
			str = str.Replace ("\t", string.Empty);
			str = str.Replace (",", string.Empty);
			str = str.Replace (".", string.Empty);
		}
	}
}
