using UnityEngine;

namespace AdSettings.Admob
{
	/// <summary>
	/// Admob広告のアカウントID
	/// </summary>
	[System.Serializable]
	public class AccountInfo
	{
		/// <summary>
		/// androidのアカウントID
		/// </summary>
		[SerializeField]
		private string android;

		/// <summary>
		/// iosのアカウントID
		/// </summary>
		[SerializeField]
		private string ios;

		/// <summary>
		/// AccountIDを返します
		/// </summary>
		/// <value>The get identifier.</value>
		public string GetID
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
}
