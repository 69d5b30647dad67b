/*
 * Holds serializable inspector data for AdMob slots. A banner has a call tag, an account, a size
 * and a position, while a full-screen slot has only an account. GetID reads the current build's ID
 * through AccountInfo.
 */
using UnityEngine;

namespace AdSettings.Admob
{
	[System.Serializable]
	public class AdBaseBanner
	{
		[SerializeField]
		protected string 呼び出しタグ;

		[SerializeField]
		protected AccountInfo アカウント;

		[SerializeField]
		private BannerSize size;

		[SerializeField]
		protected Point 位置;

		public string GetCallTag
		{
			get
			{
				return this.呼び出しタグ;
			}
		}

		public string GetID
		{
			get
			{
				return アカウント.GetID;
			}
		}

		public Point GetPoint
		{
			get
			{
				return this.位置;
			}
		}

		public BannerSize GetSize
		{
			get
			{
				return size;
			}
		}

		public virtual void EditorInit(string _calltag = "")
		{
			if (!string.IsNullOrEmpty(_calltag))
			{
				this.呼び出しタグ = _calltag;
			}
		}
	}

	[System.Serializable]
	public class AdFullScreenInfo
	{
		[SerializeField]
		protected AccountInfo アカウント;

		public string GetID
		{
			get
			{
				return アカウント.GetID;
			}
		}
	}
}
