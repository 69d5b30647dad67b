/*
 * Sends form-encoded POST and query-string GET requests to the server, tagging each with a stored
 * identifier and an OS field. Callers run the returned coroutines themselves. When a request
 * completes it calls the shared static ErrAction or SuccessAction, whichever applies, and logs the
 * outcome. SetHash creates the identifier used by the GET path, while the POST path sends the
 * value InstallCheck stores under the クッキー key. The instance part posts a fixed query string or
 * form to member_check_url when auto or the start methods trigger it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

namespace PririVan
{
    public class DataTransmission : MonoBehaviour
    {
        public static bool ishash { get; private set; }

        //urlと送るデータをPostDataの配列で対応させてセットし、実行
        public static System.Action SuccessAction { get; set; }
        /// <summary>
        /// Both callbacks are static, shared by every request and never cleared after use, so
        /// whichever value was set last runs for each later request.
        /// </summary>
        public static System.Action ErrAction { get; set; }

        /// <summary>
        /// Writes only when the key is absent. Random.Range on ints excludes its upper bound, so
        /// each part is an 8-digit number from 11111111 to 99999998, and the stored text is 16
        /// digits.
        /// </summary>
        public static void SetHash()
        {
            //なければ生成
            if (!PlayerPrefs.HasKey("hash"))
            {
                string hash = "";
                hash += UnityEngine.Random.Range(11111111, 99999999).ToString();
                hash += UnityEngine.Random.Range(11111111, 99999999).ToString();

                PlayerPrefs.SetString("hash", hash);
            }
        }

        public bool transmission;

        public bool auto;

        //トランスミッション開始
        public static IEnumerator IPostRequest(string url, bool ostype, params PostData[] postdata)
        {
            // The hash field carries the stored クッキー value, or the fallback sm000000000000 when
            // none exists yet.
            WWWForm adddata = new WWWForm();

            //アプリに組み込んであるクッキーを取得
            adddata.AddField("hash", PlayerPrefs.GetString("クッキー","sm000000000000"));

            // An ostype of true sends os as 1; false sends the text android.
            if (ostype)
                adddata.AddField("os", 1);
            else
                adddata.AddField("os", "android");

            //外部から渡された連想配列の中身を送る
            for (int i = 0; i < postdata.Length; i++)
            {
                // Only string and int values are added; a value of any other type is skipped
                // without a message.
                Type type = postdata[i].Value.GetType();
                if (type == typeof(string))
                    adddata.AddField(postdata[i].Key, postdata[i].Value.ToString());
                else if (type == typeof(int))
                    adddata.AddField(postdata[i].Key, (int)postdata[i].Value);
            }

            // Logs each header WWWForm will send, not the field values.
            foreach (string key in adddata.headers.Keys)
            {
                Debug.Log("key--->" + key + "/value--->" + adddata.headers[key]);
            }

            string log = PublicMethod.StringBuild("DataTransmission-->IPostRequest：", url);
            Debug.Log(log);

            using (WWW www = new WWW(url, adddata))
            {
                // Yielding the WWW waits until the request completes.
                yield return www;

                // The try block also catches exceptions thrown by the callbacks, which are logged
                // as errors rather than propagated.
                try
                {
                    if (www.isDone)
                    {
                        Debug.Log("www.text-------->" + www.text);

                        if (!string.IsNullOrEmpty(www.error))
                        {
                            if (ErrAction != null)
                                ErrAction();

                            string err = PublicMethod.StringBuild("DataTransmission-->IPostRequest Warning!!!\n", www.error);
                            Debug.LogWarning(err);
                        }
                        else
                        {
                            if (SuccessAction != null)
                                SuccessAction();
                        }
                    }
                }

                catch (Exception e)
                {
                    string err = PublicMethod.StringBuild("DataTransmission-->IPostRequest Err!!!\n", e);
                    Debug.LogError(err);
                }
            }
        }

        //トランスミッション開始
        public static IEnumerator IGetRequest(string url, bool ostype, params GetData[] getdata)
        {
            StringBuilder adddata = new StringBuilder();

            adddata.Append(url);

            // The GET path uses the hash key written by SetHash, with the fallback 000000000000,
            // and not the クッキー value used by IPostRequest.
            adddata.Append(string.Format("?hash={0}", PlayerPrefs.GetString("hash","000000000000")));

            if (ostype)
                adddata.Append(string.Format("&os={0}", 1));
            else
                adddata.Append(string.Format("&os={0}", "android"));

            for (int i = 0; i < getdata.Length; i++)
            {
                // Each item's ToString text is appended as-is; no separator or escaping is added
                // here.
                adddata.Append(getdata[i].ToString());
            }

            string requesturl = adddata.ToString();
            string log = PublicMethod.StringBuild("DataTransmission-->IGetRequest：", requesturl);
            Debug.Log(log);

            using (WWW www = new WWW(requesturl))
            {
                yield return www;
                try
                {
                    if (www.isDone)
                    {
                        if (!string.IsNullOrEmpty(www.error))
                        {
                            if (ErrAction != null)
                                ErrAction();

                            string err = PublicMethod.StringBuild("DataTransmission-->IGetRequest Warning!!!\n", www.error);
                            Debug.LogWarning(err);
                        }
                        else
                        {
                            if (SuccessAction != null)
                                SuccessAction();
                        }
                    }
                }

                catch (Exception e)
                {
                    string err = PublicMethod.StringBuild("DataTransmission-->IGetRequest Err!!!\n", e);
                    Debug.LogError(err);
                }
            }
        }

        /// <summary>
        /// Returns the IPostRequest enumerator without starting it, so nothing is sent until the
        /// caller runs it, for example with StartCoroutine.
        /// </summary>
        public static IEnumerator LogToServer(bool ostype, params PostData[] postdata)
        {
            string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "appli_log.php");
            return IPostRequest(url, ostype, postdata);
        }

#region 使われてないもの

        private string member_check_url = "None";

        /// <summary>
        /// Unity runs Start as a coroutine; when auto is set, DataCreate is started by name and
        /// awaited.
        /// </summary>
        private IEnumerator Start()
        {
            if (auto)
            {
                yield return StartCoroutine("DataCreate");
            }
        }

        //通信開始（プレイヤー情報)
        public static void PlayerDataTransmission()
        {

        }

        //通信開始（プレイヤー情報)
        public static void PlayerDataTransmissionToForm()
        {

        }

        /// <summary>
        /// These start DataCreate or DataCreateToFrom by name on this instance.
        /// </summary>
        private void _PlayerDataTransmission()
        {
            StartCoroutine("DataCreate");
        }

        private void _PlayerDataTransmissionToForm()
        {
            StartCoroutine("DataCreateToFrom");
        }

        //暗号化用データ作成
        public IEnumerator DataCreate()
        {
            // Builds plain text in query form from the stored hash, a fixed os and a fixed
            // version, and posts it as the single field d.
            StringBuilder data = new StringBuilder();
            data.Append("myHash=");
            data.Append(PlayerPrefs.GetString("hash","000000000000"));

            data.Append("&os=");
            data.Append("android");

            data.Append("&version=");
            data.Append("105");

            Debug.Log(data.ToString());
            string newdata = data.ToString();

            // The activity indicator spins while the post runs and is stopped whether or not
            // transmission is set.
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
            Handheld.StartActivityIndicator();

            // When transmission is false, nothing is sent.
            if (transmission)
            {
                Debug.Log(member_check_url);
                yield return StartCoroutine(Transmission(newdata));
            }

            Handheld.StopActivityIndicator();
            yield return null;
        }

        public IEnumerator DataCreateToFrom()
        {
            WWWForm newform = new WWWForm();

            // Sends the same data as DataCreate minus the version, as separate UTF-8 form fields
            // instead of one d field.
            newform.AddField("myHash", PlayerPrefs.GetString("hash", "000000000000"), Encoding.UTF8);
            newform.AddField("os", "android", Encoding.UTF8);

            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
            Handheld.StartActivityIndicator();

            if (transmission)
            {
                Debug.Log(member_check_url);
                yield return StartCoroutine(Transmission(newform));
            }

            Handheld.StopActivityIndicator();
            yield return null;
        }

        /// <summary>
        /// 通信(POST)
        /// </summary>
        /// <param name="arg_cryptdata">暗号化後のデータ</param>
        /// <returns></returns>
        private IEnumerator Transmission(string arg_cryptdata)
        {

            Debug.Log("DataTransmission::Transmission");

            WWWForm form = new WWWForm();
            form.AddField("d", arg_cryptdata);

            // Posts to member_check_url and only logs the outcome; neither SuccessAction nor
            // ErrAction is called here.
            using (WWW www = new WWW(member_check_url, form))
            {
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("成功 : " + www.text);
                }
                else
                {
                    Debug.LogWarning("エラー : " + www.error);
                }
            }
        }

        /// <summary>
        /// 通信(POST)
        /// </summary>
        /// <param name="form">暗号化後のデータ</param>
        /// <returns></returns>
        private IEnumerator Transmission(WWWForm form)
        {

            Debug.Log("DataTransmission::Transmission");

            // Same as the string overload, but sends the given form unchanged.
            using (WWW www = new WWW(member_check_url, form))
            {
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("成功 : " + www.text);
                }
                else
                {
                    Debug.LogWarning("エラー : " + www.error);
                }
            }
        }
#endregion
    }
}
