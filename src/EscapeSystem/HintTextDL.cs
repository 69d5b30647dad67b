/*
 * Downloads one or more hint text files over WWW, one after another, and parses each into a flat
 * string map. Init stores the stage number and starts the download, returning a Coroutine that
 * callers should yield on before reading. GetData builds a "key_NN" lookup and returns "None" when
 * nothing matches. A later file, or a later entry in the same file, overwrites an earlier value
 * with the same key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

/// <summary>
/// ヒント文章１つを管理するクラス
/// ただ読み込んでネストなしのハッシュにしまうだけ
/// </summary>
namespace EscapeSystem
{
    public class HintTextDL : MonoBehaviour
    {
        /// <summary>
        /// Separators given to string.Split to break a downloaded text into entries. They are set
        /// in the Inspector.
        /// </summary>
        [SerializeField] protected List<string> splittags;

        protected int stageid;
        /// <summary>
        /// Values from every downloaded file are merged here, keyed by the text before the
        /// full-width '＝'.
        /// </summary>
        protected Dictionary<string, string> datas = new Dictionary<string, string>();

        // Use this for initialization
        public virtual Coroutine Init(int _stageid, params string[] paths)
        {
            stageid = _stageid;

            return TextDL(paths);
        }

        // 現在のステージ番号を連番としてデータを取得する
        public string GetData(string subkey)
        {
            return GetData(subkey, stageid);
        }

        // キーと2桁の連番を組み合わせてデータを取得する
        public string GetData(string subkey, int subindex)
        {
            var sb = new StringBuilder();
            // The index is padded to two digits: "hint" and 3 give "hint_03", while 123 stays
            // "hint_123".
            sb.Append(subkey).Append("_").Append(subindex.ToString("d2"));
            string ret = "None";

            if (datas.ContainsKey(sb.ToString()))
            {
                ret = datas[sb.ToString()];
            }

            return ret;
        }

        // ダウンロード開始
        public Coroutine TextDL(params string[] paths)
        {
            return StartCoroutine(_TextDL(paths)); 
        }

        // 複数ファイルダウンロードのコルーチン
        IEnumerator _TextDL(params string[] paths)
        {
            for (int i = 0; i < paths.Length; i++)
            {
                // Each file is downloaded and parsed before the next one starts, so on a duplicate
                // key the later path wins.
                yield return StartCoroutine(ITextDL(paths[i]));
            }
            
        }

        // 単一ファイルのダウンロードロジック
        IEnumerator ITextDL(string path)
        {
            // サーバー上のヒントテキストのURLを生成
            string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "hint/", path, ".txt");

            using (WWW www = new WWW(url))
            {
                yield return www;
                try
                {
                    if (www.isDone)
                    {
                        // A request that fails is skipped without logging. Only exceptions thrown
                        // while parsing reach the catch below.
                        if (string.IsNullOrEmpty(www.error))
                        {
                            DataDeserialize(www.text);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // テキスト解析
        protected virtual void DataDeserialize(string dldata)
        {
            string[] splitdatas = dldata.Split(splittags.ToArray(), System.StringSplitOptions.None);

            for (int i = 0; i < splitdatas.Length; ++i)
            {
                // Entries shorter than two characters, and entries starting with "//", are skipped
                // as blank or comment lines.
                if (splitdatas[i].Length < 2 || splitdatas[i][0] == '/' && splitdatas[i][1] == '/')
                {
                    continue;
                }

                // 念のためデフォルト値
                var sb = new StringBuilder();
                // An entry without a '＝' falls back to the key "hint_" plus the two-digit stage
                // id, with the value "None".
                sb.Append("hint_").Append(stageid.ToString("d2"));

                string key = sb.ToString(), val = "None";
                // Only pair[1] is kept, so any text after a second '＝' in the same entry is
                // dropped.
                var pair = splitdatas[i].Split('＝');

                if (pair != null && pair.Length >= 2)
                {
                    // All CR and LF are removed from the key. The value loses only trailing '\n',
                    // and each literal "0x0A" becomes a real newline.
                    key = pair[0].Replace("\r", string.Empty).Replace("\n", string.Empty);
                    val = pair[1].TrimEnd('\n');
                    val = val.Replace("0x0A", "\n");
                }
                
                if (!datas.ContainsKey(key))
                {
                    datas.Add(key, val);
                }
                else
                {
                    datas[key] = val;
                }
            }
        }

        public void DataDebugLog()
        {
            Debug.Log("hint text load ok");
        }
    }
}
