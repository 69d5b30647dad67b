/*
 * Share-button component. OnSNS chooses an action by type. Twitter and LINE post the field as
 * "com" to that service's str.php under ServerExamination.BaseURL; SuccessFull then escapes the
 * returned text into the service's intent URL and opens it. FaceBook opens a URL only when its
 * constant is non-empty. All fetches the Twitter text and passes it, with the screenshot path, to
 * SocialConnector.Share. Each request runs as a coroutine on this component.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// SNS機能担っているクラス
/// </summary>
public class Social : MonoBehaviour
{
	public SNSType type;

    /// <summary>
    /// サーバから取得するTextの種類
    /// </summary>
	public int      field;

	#region Start
	void Start()
	{
		Init();
	}

	private void Init()
	{
    }

	/// <summary>
	/// ダウンロード
	/// </summary>
	private IEnumerator IGetText(string downloadurl, int field)
	{
		WWWForm form = new WWWForm();
		form.AddField("com", field);
		using (WWW www = new WWW(downloadurl, form))
		{
			// Yielding the WWW suspends the coroutine until the request has finished.
			yield return www;
			
			try
			{
				if (www.isDone && string.IsNullOrEmpty(www.error))
				{
					// SuccessFull reads type when the response arrives, not when the request
					// starts, so changing type mid-request changes which template is used.
					SuccessFull(www.text);
				}
				else
				{
					Debug.Log(www.error);
					yield break;
				}
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.Message);
				yield break;
			}
		}
	}
	#endregion

	#region OnClick

	/// <summary>
	/// このイベントを起こしたらシェアできます。
	/// </summary>
	public void OnSNS()
	{
		if (AdInterstitial.IsAd)
		{
			AdInterstitial.IsExclusion = true;
		}

		switch (type)
		{
		case SNSType.Twitter:
			Twitter();
			break;
		case SNSType.LINE:
			LINE();
			break;
		case SNSType.FaceBook:
			FaceBook();
			break;
        case SNSType.All:
	            Share();
			break;
		}
	}

    /// <summary>
    /// Field 0 で呼ばれる時（通常利用）
    /// </summary>
	 void Twitter()
	{
		var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "twitter/str.php");
		StartCoroutine(IGetText(url, 0));
	}

    /// <summary>
    /// Fieldを指定してTwitterでシェアする
    /// </summary>
    /// <param name="field">Field.</param>
	public void Twitter(int field)
	{
		var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "twitter/str.php");
		// The public overloads set type before the request starts, so SuccessFull builds the
		// matching URL; the private ones rely on type already set, as OnSNS does.
		type = SNSType.Twitter;
		StartCoroutine(IGetText(url, field));
	}


	/// <summary>
	/// Field 0 で呼ばれる時
	/// </summary>
	void LINE()
	{
		var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "line/str.php");
		StartCoroutine(IGetText(url, 0));
	}

    /// <summary>
    /// Fieldを指定してLINEでシェアする
    /// </summary>
    /// <param name="field">Field.</param>
	public void LINE(int field)
	{
		var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "line/str.php");
        type = SNSType.LINE;
		StartCoroutine(IGetText(url, field));
	}

	/// <summary>
	/// clientから指定すことは特に出来ない。
	/// </summary>
	void FaceBook()
	{
		if (URL.FaceBook != string.Empty)
		{
			Application.OpenURL(URL.FaceBook);
		}
	}

	/// <summary>
	/// 通信が成功した後に飛ぶイベント
	/// </summary>
	/// <param name="download_text">Download text.</param>
	private void SuccessFull(string download_text)
	{
		var url = string.Empty;

		switch (type)
		{
		case SNSType.Twitter:
	            url = string.Format(URL.Twitter, WWW.EscapeURL(download_text));
			break;
		case SNSType.LINE:
			url = string.Format(URL.LINE, WWW.EscapeURL(download_text));
			break;
		case SNSType.FaceBook:
			break;
		}
		Application.OpenURL(url);
	}



	/// <summary>
	/// URL
	/// </summary>
	public struct URL
	{
		public const string Twitter  = "https://twitter.com/intent/tweet?&text={0}";
		public const string LINE     = "http://line.me/R/msg/text/?{0}";
		public const string FaceBook = "";

	}
	#endregion
	#region All

	void Share()
	{
		StartCoroutine(IShareText());
	}

	void ShareInField()
	{
		StartCoroutine(IShareText());
	}

	private IEnumerator IShareText(int field = 0)
	{
		WWWForm form = new WWWForm();
		form.AddField("com", field);
		// All mode reuses the Twitter text endpoint rather than a separate one.
		var texturl = PublicMethod.StringBuild(ServerExamination.BaseURL, "twitter/str.php");
		using (WWW www = new WWW(texturl, form))
		{
			yield return www;
			try
			{
				if (www.isDone && string.IsNullOrEmpty(www.error))
				{
				    Debug.Log("www.text----------->" + www.text);
					// An empty response falls back to a fixed default message. The screenshot path
					// comes from ScreenShot.FilePath.
					SocialConnector.Share(string.IsNullOrEmpty(www.text) ? "拡散！" : www.text, string.Empty, ScreenShot.FilePath);
				}
				else
				{
					Debug.Log(www.error);
					yield break;
				}
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
				yield break;
			}
		}
	}

	/// <summary>
	/// SNSの種類
	/// </summary>
	public enum SNSType
	{
		/// <summary> Twitter </summary>
		Twitter,
		/// <summary> LINE </summary>
		LINE,
		/// <summary> FaceBook </summary>
		FaceBook,
		/// <summary> All </summary>
		All,
	}
	#endregion
}
