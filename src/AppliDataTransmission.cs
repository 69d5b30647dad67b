/*
 * Sends one usage-count event to a web endpoint as a GET query string. The static DataTransmission
 * call stores the event type and an on/off flag in static fields, then starts DataCreate on the
 * singleton instance. DataCreate builds "?mode=…&key=…&count=…" from those fields and session
 * values, appends it to the instance's URL into data_url, and shows the activity indicator. If
 * sending is on, it waits for Transmission, which requests data_url and logs the response or the
 * error. URL must be set on the scene instance, because the static entry point reads it through
 * Instance.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;
using PririVan;
using UnityEngine.UI;
using System.Linq;

public class AppliDataTransmission : Singleton<AppliDataTransmission>
{
    [SerializeField]
    [Header("アプリ情報データ送信")]
    string header1;
    public enum TransmissionType
    {
        する,
        しない
    }
    /// <summary>
    /// Awake sets this to する, and every DataTransmission call overwrites it; DataCreate reads it
    /// only to decide whether the built URL is requested.
    /// </summary>
    static TransmissionType データ送信;

    //データの種類
    static DataType データの種類 = DataType.ログイン情報データ;

    /// <summary>
    /// URL
    /// </summary>
    public string URL;

    string data_url;

    void Awake()
    {
        データ送信 = TransmissionType.する;
    }

    /// <summary>
    /// データ送信
    /// </summary>
    /// <param name="type">データの種類</param>
    /// <param name="transmission">送信する・しないを指定</param>
    public static void DataTransmission(DataType type, bool transmission)
    {
        //データの種類の指定
        データの種類 = type;
        // The bool maps to the enum: true gives する and false gives しない. With false the query is
        // still built and the indicator still shown, but no request is made.
        データ送信 = transmission ? TransmissionType.する : TransmissionType.しない;
        Instance._DataTransmission();
    }

    private void _DataTransmission()
    {
        // The coroutine is started by its name string, so the string must match the method name
        // exactly.
        StartCoroutine("DataCreate");
    }

    /// <summary>
    /// Example: for ステージ別プレイカウント with session value S under "プレイステージ", the result is URL +
    /// "?mode=play&amp;key=S&amp;count=1".
    /// </summary>
    public IEnumerator DataCreate()
    {
        StringBuilder data = new StringBuilder();

        //クエリスト生成
        data.Append("?mode=");//アクセスモード
        // A type other than these four appends nothing after "mode=", "key=" and "count=", which
        // gives "?mode=&key=&count=".
        if (データの種類 == DataType.ログイン情報データ)
        {
            data.Append("login");
        }
        else if (データの種類 == DataType.ステージ別クリアカウント)
        {
            data.Append("goal");
        }
        else if (データの種類 == DataType.ステージ別プレイカウント)
        {
            data.Append("play");
        }
        else if (データの種類 == DataType.武器所持ユーザーカウント)
        {
            data.Append("weapon");
        }
        data.Append("&");

        data.Append("key=");//キー
        //日付取得
        var date = System.DateTime.Today.ToString("yyyyMMdd");
        // For login the key is today's local date as eight digits, year then month then day. Clear
        // counts prefix the stage value with "Goal", which keeps them apart from play counts for
        // the same stage.
        if (データの種類 == DataType.ログイン情報データ)
        {
            data.Append(date);
        }
        else if (データの種類 == DataType.ステージ別クリアカウント)
        {
            data.Append("Goal");
            data.Append(Session.GetString("プレイステージ"));
        }
        else if (データの種類 == DataType.ステージ別プレイカウント)
        {
            data.Append(Session.GetString("プレイステージ"));
        }
        else if (データの種類 == DataType.武器所持ユーザーカウント)
        {
            data.Append(Session.GetString("武器購入"));
        }
        data.Append("&");
        
        data.Append("count=");//カウント
        // Every one of the four types sends a count of "1", so each call adds a single event.
        if (データの種類 == DataType.ログイン情報データ)
        {
            data.Append("1");
        }
        else
        if (データの種類 == DataType.ステージ別クリアカウント)
        {
            data.Append("1");
        }
        else
            if (データの種類 == DataType.ステージ別プレイカウント)
        {
            data.Append("1");
        }
        else
            if (データの種類 == DataType.武器所持ユーザーカウント)
        {
            data.Append("1");
        }

        data_url = string.Empty;
        data_url = URL + data.ToString();

        // The indicator starts and stops around the send step even when sending is off.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
        if (データ送信 == TransmissionType.する)
        {
            Debug.Log(data_url);
            // Yielding the nested coroutine waits for the whole request, so StopActivityIndicator
            // runs only after the response or the error.
            yield return StartCoroutine("Transmission");
        }
        Handheld.StopActivityIndicator();
        yield return null;
    }

    IEnumerator Transmission()
    {
        Debug.Log("DataTransmission::Transmission");
        using (var www = new WWW(data_url))
        {
            yield return www;
            // Success means the request finished with an empty error string. Failures are only
            // logged and are not retried.
            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                Debug.Log("成功 : " + www.text);
            }
            else
            {
                Debug.LogWarning("エラー : " + www.error);
            }
        }
    }
}
