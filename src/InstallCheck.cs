/*
 * Registers this install with the server by posting a stored identifier together with fixed app
 * and OS fields. The identifier is made once and then reused. The static constructor creates a
 * host GameObject carrying the component, so IEexecution can hand out a coroutine without any
 * scene setup; the caller must run it, for example with StartCoroutine. A five-second timeout
 * wrapper watches the request, and IsDone and IsTimeout expose the result.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;

/// <summary>
/// クッキー作成スクリプト
/// </summary>
public class InstallCheck : MonoBehaviour
{
    private static readonly InstallCheck instance;

    public static bool IsDone { get; private set; }

    public static bool IsTimeout { get; private set; }

    /// <summary>
    /// Runs on first access to any static member, so the host object exists before ICheck starts
    /// coroutines on it.
    /// </summary>
    static InstallCheck()
    {
        var obj = new GameObject("InstallCheck");
        instance = obj.AddComponent<InstallCheck>();
    }

    public static IEnumerator IEexecution()
    {
        return instance.ICheck();
    }

    /// <summary>
    /// Concatenates the string form of each argument with no separator.
    /// </summary>
    private string StringBuilder(params object[] value)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < value.Length; i++)
        {
            builder.Append(value[i]);
        }
        return builder.ToString();
    }

    private string CookieCreate()
    {
        // The identifier is made only once, and later calls return the stored value. Random.Range
        // on ints excludes its upper bound, so the three numbers fall in 100 to 200, 300 to 400
        // and 500 to 600. With the 14-digit timestamp, the hash input is 23 characters.
        if (!PlayerPrefs.HasKey("クッキー"))
        {
            // 現在の年月日・時分秒をyyyymmddhhmmss形式の文字列で生成
            string strDate = DateTime.Now.ToString("yyyyMMddHHmmss");
            // 100～200、300～400、500～600の各N値および日付をくっつける
            string keydata = StringBuilder(UnityEngine.Random.Range(100, 201), UnityEngine.Random.Range(300, 401), UnityEngine.Random.Range(500, 601), strDate);

            // 文字列をByteに変換  
            byte[] clearbin = System.Text.Encoding.UTF8.GetBytes(keydata);

            // MD5ハッシュ値の取得  
            MD5 md5 = MD5.Create();
            // The 16-byte hash becomes 32 lowercase hex digits. Characters 1 to 20, after the
            // prefix sm, form the 22-character text passed to Crypt.Encrypt, and the result is
            // stored.
            byte[] hashbin = md5.ComputeHash(clearbin);
            md5.Clear();

            // MD5　32桁（ハイフンなし：小文字）  
            string md5res = BitConverter.ToString(hashbin).ToLower().Replace("-", "");
            // グループ化したMD5値の一部を前後に配置
            string hash_pass = Crypt.Encrypt(StringBuilder("sm", md5res.Substring(1, 20)));
            PlayerPrefs.SetString("クッキー", hash_pass);
        }

        return PlayerPrefs.GetString("クッキー");
    }

    //cookieをサーバーに記録。
    private IEnumerator ICheck()
    {
        string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "installcheck.php");

        WWWForm form = new WWWForm();
        form.AddField("aid", "10190");
        form.AddField("os", "android");
        form.AddField("unique_id", CookieCreate());

        using (WWW www = new WWW(url, form))
        {
            // Waits until the request finishes or five seconds pass. The WWW is disposed when the
            // using block ends, also after a timeout.
            var timeout = ResponceCheckForTimeOutWWW(www, 5f);
            yield return StartCoroutine(timeout);

            try
            {
                //接続成功
                if (!IsTimeout)
                {
                    if (string.IsNullOrEmpty(www.error))
                    {
                        IsDone = true;
                    }

                    else
                    {
                        RequestWWWFaild();
                        string err = PublicMethod.StringBuild("InstallCheck--->エラーが発生しました。\n", www.error);
                        Debug.LogWarning(err);
                    }
                }

                //接続失敗
                else
                {
                    RequestWWWFaild();
                    string err = PublicMethod.StringBuild("InstallCheck--->通信がタイムアウトしました\n", www.error);
                    Debug.LogWarning(err);
                }
            }
            catch (Exception e)
            {
                RequestWWWFaild();
                string err = PublicMethod.StringBuild("InstallCheck--->サーバーと通信できません、ファイルの確認をして下さい。\n", e.Message);
                Debug.LogWarning(err);
            }
        }
    }

    /// <summary>
    /// Resets IsTimeout, then yields one frame at a time while the request is pending. Once the
    /// timeout has passed, it sets IsTimeout and stops waiting; either way it yields one more
    /// frame.
    /// </summary>
    private IEnumerator ResponceCheckForTimeOutWWW(WWW www, float timeout)
    {
        float requestTime = Time.time;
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
    /// リクエストが失敗した時の値を配置
    /// </summary>
    private void RequestWWWFaild()
    {
        // IsDone stays false until a request succeeds, and each failure path sets it back to
        // false.
        IsDone = false;
    }
}
