/*
 * A static constructor creates a hidden GameObject that survives scene loads and carries the one
 * component instance, so static callers can run coroutines through it; it also sets BaseURL to the
 * primary server. IRequestWWW sends one GET to the init script and waits up to five seconds. On
 * success IsDone becomes true. On an error, a timeout or an exception, RequestWWWFaild clears
 * IsDone and points BaseURL at the fallback server, so every later URL built from BaseURL goes
 * there. Callers should yield on IRequestWWW before reading IsDone.
 */
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// サーバーコネクションCLASS
/// </summary>
public class ServerExamination : MonoBehaviour
{
	static readonly ServerExamination mMonoBehaviour;

	/// <summary> レスポンスが完了したか </summary>
	public static bool IsDone{ get; private set; }
	/// <summary> サーバーへの通信がタイムアウトしたか </summary>
	public static bool IsTimeout{ get; private set; }

	/// <summary> URL </summary>
	public static string BaseURL{ get; private set; }

	/// <summary>
	/// A static constructor runs once, on the first use of any static member, so even reading
	/// BaseURL first creates the host GameObject.
	/// </summary>
	static ServerExamination()
	{
		var instance = new GameObject("ServerExamination");
		mMonoBehaviour = instance.AddComponent<ServerExamination>();
		// Without this, a scene load would destroy the host and stop any coroutine running on it.
		DontDestroyOnLoad(instance);
	    if (string.IsNullOrEmpty(BaseURL))
	    {
	        BaseURL = StringBuild("https://game-server.example/","trick","/");
	    }
	}

	#region サーバー接続


	/// <summary>
	/// サーバー接続
	/// </summary>
	public static IEnumerator IRequestWWW()
	{
		// StartCoroutine is an instance method, so the static entry point hands the work to the
		// hidden instance.
		return mMonoBehaviour._IRequestWWW();
	}
	private IEnumerator _IRequestWWW()
	{
		/////////// WWW URL ///////////
		string xmlurl =string.Empty;
		xmlurl ="init_and.php";
		/////////// WWW URL ///////////
	    var url = StringBuild(BaseURL, xmlurl, "?version=", "105");
		using (var www = new WWW(url))
		{
			var timeout = ResponceCheckForTimeOutWWW(www, 5f);
			// The timeout coroutine ends when the request finishes, or after 5 seconds with
			// IsTimeout set.
			yield return StartCoroutine(timeout);
			try
			{
				// Both checks are needed because after a timeout the request may still be
				// unfinished.
				if (www.isDone && !IsTimeout)
				{
					if (string.IsNullOrEmpty(www.error))
					{
						IsDone = true;
					}
					else
					{
						RequestWWWFaild();
					    var err =StringBuild("エラーが発生しました。\n", "https://fallback-server.example/", "に切り替えます。\n", www.error);
						Debug.LogWarning(err);
					}
				}
				else
				{
					RequestWWWFaild();
				    var err = StringBuild("通信がタイムアウトしました\n", @"https://fallback-server.example/", "に切り替えます。");
					Debug.LogWarning(err);
				}
			}
			catch (System.Exception e)
			{
				RequestWWWFaild();
			    var err = StringBuild("サーバーと通信できません、ファイルの確認をして下さい。\n",e.Message);
				Debug.LogError(err);
			}
		}
		yield return null;
	}

	/// <summary>
	/// レスポンスチェック
	/// </summary>
	private IEnumerator ResponceCheckForTimeOutWWW(WWW www, float timeout)
	{
		// Time.time is scaled time, so with Time.timeScale at 0 the timeout never elapses.
		var requestTime = Time.time;
		IsTimeout = false;
		while (!www.isDone)
		{
			if (Time.time - requestTime < timeout)
			{
				yield return null;
			}
			else
			{
				IsTimeout = true;
				break;
			}
		}
		yield return null;
	}

	/// <summary>
	/// WWW接続不良
	/// </summary>
	private void RequestWWWFaild()
	{
		IsDone = false;
		BaseURL =StringBuild("https://fallback-server.example/","trick","/");
	}
	#endregion

    /// <summary>
    /// Each argument is appended by its string form, so numbers such as 105 can be passed directly.
    /// </summary>
    static string StringBuild(params object[] objects)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < objects.Length; i++)
        {
            sb.Append(objects[i]);
        }
        return sb.ToString();
    }

}
