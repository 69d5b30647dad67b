/*
 * Keeps stage data as a static string-to-string map, mapinfo, in "key=value&key=value" text. The
 * map is filled from persistentDataPath/StageData/StageData.txt by DataLoad, or from the Resources
 * text asset "StageData" by StandaloneDataLoad, and StageDownLoad overwrites that same file with
 * text fetched from a URL. GetData and SetData read and change only the map in memory, and Create
 * writes the map back to the file sorted by key. After a download, DataLoad must run again before
 * the new values appear in the map.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using PririVan;

public class DataFile : MonoBehaviour
{		
	static string ProductName = "ドラゴンF";
    //用意したエンコード用のやつ
    static UTF8Encoding encoding = new UTF8Encoding(false);
    public static bool FileExists(string path)
    {
        return System.IO.File.Exists(path);
    }

    //このデータをローカルフォルダに書き込んでこのゲーム専用のデータを作る
    /// <summary>
    /// サーバーからステージデータを取得する
    /// </summary>
    public static IEnumerator StageDownLoad(string url)
    {
        //WWWのコンストラクタに、リクエストするURLを渡して生成
        using (WWW www = new WWW(url))
        {
            //リクエスト終了まで待機
            yield return www;            

            // うまくいく場合は以下
            try
            {
                if (www.isDone && string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("ロード成功 : " + www.text);
                    if (!string.IsNullOrEmpty(www.text))
                    {
                        // アプリのデータフォルダ上に、ファイルを出力
                        var path = Application.persistentDataPath + "/StageData/StageData.txt";
                        var dir = Path.GetDirectoryName(path);
                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                        // Trailing '&' and space characters are trimmed so the last split entry is
                        // not empty, since an empty entry has no "=" part and would make the
                        // loaders throw.
                        File.WriteAllText(path, www.text.TrimEnd('&', ' '), encoding);
                    }
                }
                else
                {
                    Debug.LogWarning("エラー : " + www.error);
                    yield break;
                }
            }
            catch (System.IO.FileNotFoundException e)
            {
                Debug.LogException(e);
                yield break;
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                yield break;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Shared by every static method here. Each load clears it first, so it holds only the most
    /// recently loaded source.
    /// </summary>
    static Dictionary<string, string> mapinfo = new Dictionary<string, string>();

    /// <summary>
    /// パスにあるデータを読み込む
    /// </summary>
    public static void DataLoad()
    {
        string filePass = string.Empty;
        filePass = Application.persistentDataPath + "/StageData/StageData.txt";

        var dir = Path.GetDirectoryName(filePass);
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        DataLoad(filePass);
    }
    /// <summary>
    /// リソースから取得する※standalone用
    /// </summary>
    public static void StandaloneDataLoad()
    {
        mapinfo.Clear();
        var loadTextObj = Resources.Load("StageData") as TextAsset;
        // Each entry must contain "="; one without it, including the single empty entry from an
        // empty asset, makes Split('=')[1] throw. Text after a second "=" in an entry is dropped,
        // and a repeated key makes Add throw.
        var entries = loadTextObj.text.Split('&');                 //&で文字列を分割する

        for (int i = 0; i < entries.Length; i++)
        {
            string command = entries[i].Split('=')[0];                 //command = login
            string data = entries[i].Split('=')[1];                //data = apple
            mapinfo.Add(command, data);
            Debug.Log("Load C = " + command + " : D = " + data);
        }
    }

    /// <summary>
    /// Unlike the parameterless overload, this one does not create the directory, so the directory
    /// of the given path must already exist.
    /// </summary>
    public static void DataLoad(string path)
    {
        if (!File.Exists(path))
        {
            // A missing file is created empty, so the reader below opens it and the map ends up
            // empty.
            File.WriteAllText(path, string.Empty, encoding);
        }
        //データの読み込み
        //ファイルの中身にある文字列をすべて取得する
        mapinfo.Clear();
        using (StreamReader sr = new StreamReader(path, encoding))
        {
            
            try
            {
                // Every line is parsed with the same rules, and all lines are merged into one map,
                // so a key repeated on a later line throws from Add. Only FileNotFoundException is
                // caught here; parse errors propagate to the caller.
                while (sr.Peek() >= 0)
                {
                    #region おそろしいほどわかりにくい処理
                    //text変数に１行目のlogin=xxを格納する
                    var loadText = sr.ReadLine();           //一行目login=apple
                    Debug.Log(" ロード ");
                    var entries = loadText.Split('&');                 //&で文字列を分割する

                    for (int i = 0; i < entries.Length; i++)
                    {
                        string command = entries[i].Split('=')[0];                 //command = login
                        string data = entries[i].Split('=')[1];                //data = apple
                        mapinfo.Add(command, data);
                        Debug.Log("Load C = " + command + " : D = " + data);
                    }
                    #endregion
                }
        }
            catch (System.IO.FileNotFoundException e)
            {
                Debug.LogWarning(e.ToString());
            }
        }
        
    }

    /// <summary>
    /// データを作成し、パスのある場所にデータを書き込む
    /// </summary>
    public static void Create()
    {
        string filePass = string.Empty;
        // The copy is sorted by key with the default string comparer before writing. For example,
        // a map holding b=2 and a=1 is written as "a=1&b=2".
        SortedDictionary<string, string> sortDic = new SortedDictionary<string, string>(mapinfo);
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> kvp in sortDic)
        {
            sb.Append(kvp.Key.ToString());
            sb.Append("=");
            sb.Append(kvp.Value.ToString());
            sb.Append("&");
        }
        filePass = Application.persistentDataPath + "/StageData/StageData.txt";

        var dir = Path.GetDirectoryName(filePass);
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        // The final '&' is removed so the file matches the format the loaders expect.
        File.WriteAllText(filePass, sb.ToString().TrimEnd('&'), encoding);
    }
    /// <summary>
    /// コマンドを表示
    /// </summary>
    public static void CommandInfo()
    {
        foreach (string key in mapinfo.Keys)
        {
            Debug.Log("Key=" + key);
            Debug.Log("Data=" + mapinfo[key]);
        }

    }

    /// <summary>
    /// コメンドを取得
    /// </summary>
    public static string GetData(string command)
    {
        // An absent key returns an empty string, which cannot be told apart from a key stored with
        // an empty value.
        var result = string.Empty;
        if (mapinfo.ContainsKey(command))
        {
            result = mapinfo[command];
        }
        return result;
    }


    //カウント数取得
    public static int GetDataCount()
    {
        return mapinfo.Count;
    }

    /// <summary>
    /// データをセット
    /// </summary>
    public static void SetData(string command, string data)
    {
        // Adds the key or overwrites its value. The change reaches the file only when Create is
        // called.
        if (!mapinfo.ContainsKey(command))
        {
            //変数に今、取得したデータを書き込む
            mapinfo.Add(command, data);
        }
        else
        {
            mapinfo[command] = data;
        }
    }

}	
