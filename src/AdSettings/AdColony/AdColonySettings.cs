using UnityEngine;

namespace AdSettings.AdColony
{
	/// <summary>
	/// Component holding the AdColony app and zone IDs for each OS.
	/// </summary>
	public class AdColonySettings : MonoBehaviour
	{
		/// <summary>
		/// ゾーンアイディー
		/// </summary>
		[System.Serializable]
		public class AdColonyID
		{
			/// <summary>
			/// The identifier.
			/// </summary>
			public string appid,zoneid;
		}

		/// <summary>
		/// AdColony広告のアカウントID
		/// </summary>
		[System.Serializable]
		public class AccountInfo
		{
			/// <summary>
			/// androidのアカウントID
			/// </summary>
			[SerializeField]
			private AdColonyID android;

			/// <summary>
			/// iosのアカウントID
			/// </summary>
			[SerializeField]
			private AdColonyID ios;

			/// <summary>
			/// AccountIDを返します
			/// </summary>
			/// <value>The get identifier.</value>
			public AdColonyID GetID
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

		[SerializeField]
		private AccountInfo アカウント;

		public AccountInfo GetAccount
		{
			get
			{
				return this.アカウント;
			}
		}
	}
}
