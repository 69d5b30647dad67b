/*
 * Fetches a settings XML from the server and passes the parsed document to static callbacks. ILoad
 * builds the URL, waits through ResponceCheckForTimeOutWWW with a 10-second limit, then either
 * reports a failure through OnLoadFaild or hands the body to XMLAnalysis. XMLAnalysis loads the
 * body into one shared XmlDocument and calls the app handler, then the game handler. All state is
 * static, so callbacks must be assigned before ILoad starts, and each load overwrites the same
 * document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using XML.Extensions;

public class LoadXmlUtility
{
    public delegate void LoadFaild(string err);

    public delegate void SetAppliSettings(XmlDocument document);

    public delegate void SetAppliSettingsFaild(string err);

    public delegate void SetGameSettings(XmlDocument document);

    public delegate void SetGameSettingsFaild(string err);

    /// <summary>
    /// XMLの読み込みと読み込んだXMLの解析で使う
    /// </summary>
    private static XmlDocument doc;

    /// <summary>
    /// Every invocation site checks for null first, so an unassigned field only means that stage
    /// goes unreported.
    /// </summary>
    public static SetAppliSettings OnSetAppliSettings;
    public static SetGameSettings OnSetGameSettings;
    public static LoadFaild OnLoadFaild;
    public static SetAppliSettingsFaild OnSetAppliSettingsFaild;
    public static SetGameSettingsFaild OnSetGameSettingsFaild;

    /// <summary>
    /// WWWが戻ってこないときの処理
    /// </summary>
    /// <value>The is timeout.</value>
    public static bool IsTimeout { get; private set; }

    /// <summary>
    /// XMLデータの読み込み
    /// </summary>
    /// <returns>The load.</returns>
    public static IEnumerator ILoad()
    {
        // The document is created once and reused by later loads. Setting XmlResolver to null
        // stops it from resolving external resources, such as DTDs, that the downloaded text
        // refers to.
        if (doc == null)
        {
            doc = new XmlDocument();
            doc.XmlResolver = null;
        }
        //ファイルパス
        string xmlurl = string.Empty;

        xmlurl = "init_and.php";


        //URLパスの作成
        string url = XMLExtension.StringBuild(ServerExamination.BaseURL, xmlurl, "?version=", "105");

        XMLDebug.Log("XMLFilePath------------>" + url);

        //読み込み
        using (WWW www = new WWW(url))
        {
            //レスポンス確認
            yield return ResponceCheckForTimeOutWWW(www, 10f);

            //正常に読み込めたかどうか確認後、読みよめたならデータを変換する
            if (www.isDone)
            {
                // A finished request with an empty error string counts as success. Reaching the
                // outer else with isDone false means the timeout check gave up, and that case is
                // reported as "File Not Found" while IsTimeout is true.
                if (string.IsNullOrEmpty(www.error))
                {
                    XMLAnalysis(www.text);
                }
                else
                {
                    //読み込みエラー
                    if (OnLoadFaild != null) OnLoadFaild(www.error);
                }
            }
            else
            {
                //読み込めなかった
                if (OnLoadFaild != null) OnLoadFaild("File Not Found");
            }
        }
        yield return null;
    }

    /// <summary>
    /// WWW通信におけるサーバーレスポンスの確認を行うコルーチン
    /// </summary>
    /// <param name="www">WWWクラス.</param>
    /// <param name="timeout">タイムアウトとなる秒数.</param>
    static IEnumerator ResponceCheckForTimeOutWWW(WWW www, float timeout)
    {
        // Time.time is scaled game time, so the limit follows Time.timeScale. With timeout 10 and
        // a start at 3.0, the loop yields each frame until Time.time reaches 13.0.
        float requestTime = Time.time;

        //サーバ接続が終わるまで続ける
        IsTimeout = false;

        while (!www.isDone)
        {
            //開始時時刻 + タイムアウト秒数よりも現在時刻が前だった場合、待機
            if (Time.time - requestTime < timeout)
            {
                yield return null;
            }
            else //開始時時刻 + タイムアウト秒数よりも現在時刻が後だった場合、タイムアウトとする
            {
                // Leaving the loop while the request is unfinished is how ILoad tells a timeout
                // apart. IsTimeout stays true until the next check resets it.
                IsTimeout = true; //必ずループを抜ける
                break;
            }
        }

        yield return null;
    }

    /// <summary>
    /// 取得したXMLを解析し、データを抽出するメソッド
    /// </summary>
    /// <param name="data">XMLデータ.</param>
    static void XMLAnalysis(string data)
    {
        // Three nested stages. A parse failure skips both handlers and goes to OnLoadFaild. An
        // exception from the app handler skips the game handler and goes to
        // OnSetAppliSettingsFaild. An exception from the game handler goes to
        // OnSetGameSettingsFaild after the app handler has already run. At each level the
        // IOException catch and the general catch build the same stage-prefixed message.
        try
        {
            //ロード
            doc.LoadXml(data);

            try
            {
                //各ゲームに共通する基本設定のみを読み込む
                if (OnSetAppliSettings != null)
                {
                    OnSetAppliSettings(doc);
                }
                try
                {
                    //各ゲームごとの基本設定
                    if (OnSetGameSettings != null)
                    {
                        OnSetGameSettings(doc);
                    }
                }
                catch (System.IO.IOException e)
                {
                    var err_msg = XMLExtension.StringBuild("GameSetting Err!!!\n", e.Message);

                    if (OnSetGameSettingsFaild != null)
                    {
                        OnSetGameSettingsFaild(err_msg);
                    }
                }
                catch (Exception e)
                {
                    var err_msg = XMLExtension.StringBuild("GameSetting Err!!!\n", e.Message);

                    if (OnSetGameSettingsFaild != null)
                    {
                        OnSetGameSettingsFaild(err_msg);
                    }
                }
            }
            catch (System.IO.IOException e)
            {
                var err_msg = XMLExtension.StringBuild("AppliSetting Err!!!\n", e.Message);

                if (OnSetAppliSettingsFaild != null)
                {
                    OnSetAppliSettingsFaild(err_msg);
                }
            }
            catch (Exception e)
            {
                var err_msg = XMLExtension.StringBuild("AppliSetting Err!!!\n", e.Message);

                if (OnSetAppliSettingsFaild != null)
                {
                    OnSetAppliSettingsFaild(err_msg);
                }
            }
        }
        catch (System.IO.IOException e)
        {
            var err_msg = XMLExtension.StringBuild("LoadXML Err!!!\n", e.Message);

            if (OnLoadFaild != null)
            {
                OnLoadFaild(err_msg);
            }
        }
        catch (Exception e)
        {
            var err_msg = XMLExtension.StringBuild("LoadXML Err!!!\n", e.Message);

            if (OnLoadFaild != null)
            {
                OnLoadFaild(err_msg);
            }
        }
    }
}
