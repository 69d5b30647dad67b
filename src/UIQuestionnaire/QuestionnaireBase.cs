/*
 * Builds and runs a paged questionnaire from a text file downloaded at Start. The coroutine parses
 * each line into LineData. If the file switched the questionnaire on, it fills the title page and
 * adds one page prefab per question under the root's first child. Subclasses drive it through
 * AnswerButton, NoAnswerButton, LaterAnswerButton, DataCreate and TransmissionEnd. Pages report
 * answers through NextButtonActive, which records answered pages in answer_page under two-digit
 * page numbers. page_number indexes page_list, whose last two entries are shown while sending and
 * after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace UIQuestionnaire
{
	public class QuestionnaireBase : MonoBehaviour
	{
		/// <summary>
		/// ボタンのオブジェクト格納用
		/// </summary>
		[SerializeField]
		GameObject[] buttons;

		/// <summary>
		/// Parent of the Next button, looked up on first use by IsButtonActive. The properties
		/// below expect buttons to hold Back at 0, Next at 1 and send at 2.
		/// </summary>
		GameObject buttonobj;

	    /// <summary>
	    /// 質問のフォーマット
	    /// </summary>
	    [SerializeField]
	    QuestionnairePage[] fixed_page;

		/// <summary>
		/// 質問ページのプレハブ
		/// </summary>
		[SerializeField]
		GameObject prefab;

	    /// <summary>
	    /// 質問格納用
	    /// </summary>
	    List<QuestionnairePage> page_list = new List<QuestionnairePage>();

	    /// <summary>
	    /// テキストファイルのデータ格納用
	    /// </summary>
	    List<LineData> textdata = new List<LineData>();

	    /// <summary>
	    /// 答えが出ていたときにその答えたページを格納用
	    /// </summary>
	    List<string> answer_page = new List<string>();

	    /// <summary>
	    /// 最大ページ数
	    /// </summary>
	    int max_page;

	    /// <summary>
	    /// 今現在のページ数
	    /// </summary>
	    int page_number;

		/// <summary>
		/// タイトル文字の制御
		/// </summary>
		/// <value>タイトル</value>
		public string TitleLabel
		{
			get
			{
				return title_label.text;
			}
			set
			{
				title_label.text = value;
			}
		}

	    /// <summary>
	    /// ラベルにタイトル文字を格納
	    /// </summary>
	    [SerializeField]
	    UILabel title_label;

		/// <summary>
		/// タイトルラベルの表示制御
		/// </summary>
		/// <value> trueで表示</value>
		public bool IsTitleLabelActive
		{
			get
			{
				return title_label.cachedGameObject.activeSelf;
			}
			set
			{
				title_label.cachedGameObject.SetActive(value);
			}
		}

		/// <summary>
		/// サブタイトルラベルに入力した文字で値を格納
		/// </summary>
		[SerializeField]
		UILabel subtitle_label;


		/// <summary>
		/// 文章格納用ラベル配列
		/// </summary>
		[SerializeField]
		UILabel[] wording_label;

		/// <summary>
		/// ファーストページ文章制御
		/// </summary>
		/// <value>タイトルページの文字データ</value>
		public string FirstWordingLabel
		{
			get
			{
				return wording_label[0].text;
			}
			set
			{
				wording_label[0].text = value;
			}
		}

		/// <summary>
		/// ラストページ文章制御
		/// </summary>
		/// <value>ラストページの文章データ</value>
		public string LastWordingLabel
		{
			get
			{
				return wording_label[1].text;
			}
			set
			{
				wording_label[1].text = value;
			}
		}

		/// <summary>
		/// 設定用ボタンエリアオフ・オンの制御
		/// </summary>
		/// <value>trueですべてのボタンが表示</value>
		public bool IsButtonActive
		{
			get
			{
				if(buttonobj == null)
				{
					buttonobj = buttons[1].transform.parent.gameObject;
				}
				return buttonobj.activeSelf;
			}
			set
			{
				if(buttonobj == null)
				{
					buttonobj = buttons[1].transform.parent.gameObject;
				}
				buttonobj.SetActive(value);
			}
		}

		/// <summary>
		/// 設定用 Backボタンの制御
		/// </summary>
		/// <value>trueで表示</value>
		public bool IsBackButtonActive{ get { return buttons[0].activeSelf; } set { buttons[0].SetActive(value); } }

		/// <summary>
		/// 設定用 Nextボタンの制御
		/// </summary>
		/// <value>trueで表示</value>
		public bool IsNextButtonActive { get { return buttons[1].activeSelf; }  set { buttons[1].SetActive(value); } }

		/// <summary>
		/// 設定用 送信ボタンの制御
		/// </summary>
		/// <value>trueで表示</value>
		public bool IsTransmissionActive { get { return buttons[2].activeSelf; } set { buttons[2].SetActive(value); } }


		/// <summary>
		/// アンケートの作成判定
		/// </summary>
		/// <value>true<--作成していいなら</value>
		public bool IsFlag{ get; private set; }


		/// <summary>
		/// テキストファイルの作成判断
		/// </summary>
		/// <value>true<--アンケートの作成判定をもとに判定する</value>
		public bool IsCreate { get; private set; }


		/// <summary>
		/// アンケートの制御
		/// </summary>
		/// <value>true<--表示する</value>
		public bool IsActive { get { return CacheGameObject.activeSelf; } set { if (IsFlag || !IsCreate) { CacheGameObject.SetActive(false); return; } CacheGameObject.SetActive(value); } }


		/// <summary>
		/// キャッシュ GameObject
		/// </summary>
		/// <value>GameObject</value>
		public GameObject CacheGameObject { get; private set; }


		/// <summary>
		/// キャッシュ Transform
		/// </summary>
		/// <value>Transform</value>
		public Transform CacheTransform { get; private set; }


	    /// <summary>
	    /// 初期処理
	    /// </summary>
	    protected virtual void Awake()
	    {


	        //アンケートが擬似ページにしているので1の場所を対象に処理
	        var child = transform.GetChild(0);
	        // The first child is the visible root, and CacheGameObject and IsActive act on it.
	        // This object stays active, so its coroutine keeps running while the questionnaire is
	        // hidden.
	        CacheTransform = child;
	        CacheGameObject = child.gameObject;
	        // Must follow the two assignments above, because the setter uses CacheGameObject. The
	        // setter forces the root hidden while IsFlag is true or IsCreate is false, so nothing
	        // can show it until the downloaded file sets IsCreate.
	        IsActive = false;
	        // NoAnswerButton and TransmissionEnd write 1 under this key. It is read only here, so
	        // their effect starts from the next Awake.
	        IsFlag = PlayerPrefs.GetInt("アンケート",0) == 1;

	        //もしアンケートのフラグをとってたら以下の処理を行わない
	        if (IsFlag)
	        {
	            // A disabled behaviour gets no Start call, so the file is never downloaded and no
	            // pages are built.
	            enabled = false;
	            return;
	        }

	        //ページ制御ボタンにフラグを立てる
	        if (IsBackButtonActive)
	        {
	            IsBackButtonActive = false;
	        }
	        if (IsNextButtonActive)
	        {
	            IsNextButtonActive = false;
	        }

	        //ページを固定化させる
	        for (int i = 0; i < fixed_page.Length; i++)
	        {
	            // Pages under the just-hidden root may not have run their own Awake yet. Cache is
	            // guarded by cache_flag, so the later call does nothing.
	            fixed_page[i].Cache();
	        }

	    }

	    /// <summary>
	    /// 開始処理
	    /// </summary>
	    protected virtual void Start()
	    {
	        // Started by name, so renaming IQuestionnaireCreate breaks this call without a compile
	        // error.
	        StartCoroutine("IQuestionnaireCreate");
	    }

	    IEnumerator IQuestionnaireCreate()
	    {
	        var url = new StringBuilder();
	        url.Append("http://survey-host.example/fighter/");
	        url.Append("questionnaire.txt");

	        using (WWW www = new WWW(url.ToString()))
	        {
	            //読み込み終わるまで大人しく待つ
	            yield return www;

	            //読み込みが完了したら・・・
	            try
	            {
	                if (www.isDone && !string.IsNullOrEmpty(www.text))
	                {
	                    IsCreate = false;
	                    Debug.Log("SuccessFull!!!");

	                    var textlines = www.text.Split('\n');
	                    for (int j = 0; j < textlines.Length; j++)
	                    {

	                        var line = textlines[j];

	                        // Leading spaces and tabs are cut, as are trailing newlines, spaces,
	                        // commas and tabs, and '$' becomes a line break. Any line containing
	                        // "//" or of at most one character is skipped. Fields are split on
	                        // '/', with the tag first: "チェックボックス/Q1/Red,Blue" gives tag チェックボックス,
	                        // question Q1 and answers Red and Blue.
	                        var linetext = line.TrimStart(' ', '\t').TrimEnd('\n', ' ', ',', '\t').Replace("$", "\n");
	                        if (!linetext.Contains("//") && linetext.Length > 1)
	                        {
	                            string[] linedata = linetext.Split('/');

	                            var linetag = linedata[0];
	                            // タイトル and ラスト take an optional third field as subtitle. A line
	                            // with fewer than two fields makes linedata[1] throw, and the
	                            // catch below logs it and parsing stops.
	                            if (linetag == "タイトル")
	                            {
	                                var title = linedata[1];
	                                var subtitle = string.Empty;
	                                if (linedata.Length >= 3)
	                                {
	                                    subtitle = linedata[2];
	                                }
	                                textdata.Add(new LineData(linetag, title, subtitle));
	                            }

	                            else if (linetag == "ラスト")
	                            {
	                                var title = linedata[1];
	                                var subtitle = string.Empty;
	                                if (linedata.Length >= 3)
	                                {
	                                    subtitle = linedata[2];
	                                }
	                                textdata.Add(new LineData(linetag, title, subtitle));
	                            }

	                            else if (linetag == "アンケート")
	                            {
	                                // The アンケート line is not stored. If it contains オフ, everything
	                                // stops and the root stays hidden; otherwise it sets IsCreate.
	                                // Without such a line nothing is built.
	                                var create = linedata[1];
	                                if (create.Contains("オフ"))
	                                {
	                                    enabled = false;
	                                    IsActive = false;
	                                    yield break;
	                                }
	                                IsCreate = true;
	                            }
	                            else
	                            {
	                                var question = linedata[1];
	                                List<string> answers = new List<string>();
	                                // Every other tag is a question. 入力スペース gets one empty answer,
	                                // and the rest take their comma-separated third field, which
	                                // must be present.
	                                if (linetag != "入力スペース")
	                                {
	                                    answers.AddRange(linedata[2].Split(','));
	                                }
	                                else
	                                {
	                                    answers.Add(string.Empty);
	                                }
	                                textdata.Add(new LineData(linetag, question, answers.ToArray()));
	                            }

	                        }
	                    }

	                    //テキストパースできたら作成する
	                    if (IsCreate)
	                    {
	                        // Needs a タイトル entry. Without one, FindIndex returns -1 and the
	                        // indexer throws into the catch below.
	                        SetWordingLabel();
	                        // Init skips the first and last stored entries, so questions come out
	                        // right only when タイトル is listed first and ラスト last.
	                        Init();
	                    }
	                }
	                else
	                {
	                    //おかしかったらアンケートが出てこない
	                    Debug.Log("Err!!!");
	                    yield break;
	                }
	            }
	            catch (Exception e)
	            {
	                // An exception from parsing or page building is only logged, and the
	                // questionnaire stays in whatever state it had reached.
	                Debug.LogException(e);
	            }
	        }
	    }


		/// <summary>
		/// テキストファイルから指定したデータしか取得しない
		/// </summary>
		/// <returns>指定したタグを含むデータ</returns>
		/// <param name="tag">タグ名</param>
		LineData GetLineData(string tag)
		{
			// A duplicate tag later in the file is ignored, because the first match wins.
			var index = textdata.FindIndex(a => a.Tag == tag);
			return textdata[index];
		}

		/// <summary>
		/// タイトルページの文字を設定
		/// </summary>
		void SetWordingLabel()
		{
			var linedata = GetLineData("タイトル");
			TitleLabel = linedata.Question;
			FirstWordingLabel = linedata.SubTitle;
		}

	    /// <summary>
	    /// 質問ページから「タイトル」「サブタイトル」を除いて各アンケートの作成と入力タイプの作成
	    /// </summary>
	    void Init()
	    {

	        var search_child = CacheTransform.GetChild(0);

	        // Entries タイトル, three questions and ラスト give Count 5. So i runs from 1 to 3, creating
	        // Page02, Page03 and Page04 and leaving max_page at 3.
	        for (int i = 1; i < textdata.Count - 1; i++)
	        {
	            //prefab化されているのでそれを読み込みinitに入力情報を入れる
	            QuestionnairePage page = NGUITools.AddChild(search_child.gameObject, prefab).GetComponent<QuestionnairePage>();
	            StringBuilder name = new StringBuilder();
	            name.Append("Page");
	            // Two-digit padding keeps names sorting in numeric order up to 99, which matters
	            // because page_list is ordered by name below.
	            name.Append((i + 1).ToString("d2"));
	            page.name = name.ToString();
	            page.Init(this, textdata[i].Tag, textdata[i].Question, textdata[i].Answers);
	            max_page++;
			}

	        // Filled once, from every child with a QuestionnairePage, fixed or generated, sorted
	        // by GameObject name. TransmissionNow and TransmissionEnd rely on the last two entries
	        // in that order.
	        if (page_list.Count == 0)
	        {
	            foreach (Transform child in search_child.Cast<Transform>().OrderBy(t => t.name))
	            {
	                var page = child.GetComponent<QuestionnairePage>();
	                if (page != null)
	                {
	                    page.IsActive = false;
	                    page_list.Add(page);
	                }
	            }
	        }
	        page_list[0].IsActive = true;
		}

		/// <summary>
		/// 回答ボタン
		/// </summary>
	    protected void AnswerButton()
	    {
	        NextPage();
		}

	    /// <summary>
	    /// 拒否ボタン
	    /// </summary>
	    protected void NoAnswerButton()
	    {
	        //もう表示しない
	        PlayerPrefs.SetInt("アンケート", 1);
	        // IsFlag keeps its old value until the next Awake, so the questionnaire can still be
	        // shown again during this session.
	        IsActive = false;
	    }

	    /// <summary>
	    /// 後で回答ボタン
	    /// </summary>
	    protected void LaterAnswerButton()
	    {
	        //隠すだけ
	        IsActive = false;
	    }

		/// <summary>
		/// ページ遷移
		/// </summary>
		/// <param name="objname">オブジェクトのネーム</param>
		public void OnPageButton(string objname)
		{
			if (objname == "Next")
			{
				NextPage();
				return;
			}
			if(objname == "Back")
			{
				BackPage();
			}
		}

	    /// <summary>
	    /// 次のページへ
	    /// </summary>
	    void NextPage()
	    {
	        page_list[page_number].IsActive = false;
			page_number++;
			// Next on the last question re-shows that same page: with max_page 3, page_number goes
			// to 4 and is clamped back to 3.
			if (page_number >= max_page)
			{
				page_number = max_page;
			}
			// Back appears only from page 2 on, since BackPage never goes below page 1.
			if (page_number >= 2)
			{
				IsBackButtonActive = true;
			}
	        // Next reappears only on a page already marked answered and below max_page. On an
	        // unanswered page it stays hidden until NextButtonActive(true).
	        page_list[page_number].IsActive = true;
			//回答が記載されているならフラグ立ってる
			if (answer_page.Contains(page_number.ToString("d2")))
			{
				if (page_number < max_page)
				{
					IsNextButtonActive = true;
				}
			}
			else
			{
				IsNextButtonActive = false;
			}
		}

		/// <summary>
		/// 前のページへ
		/// </summary>
		void BackPage()
		{
			page_list[page_number].IsActive = false;
			page_number--;
			// With page_number 2, Back goes to 1 and hides the Back button.
			if (page_number <= 1)
			{
				page_number = 1;
				IsBackButtonActive = false;
			}
			else
			{
				IsBackButtonActive = true;
			}
			IsNextButtonActive = true;
			page_list[page_number].IsActive = true;
		}


	    /// <summary>
	    /// 回答ページに「はい」と答えたフラグ
	    /// </summary>
	    /// <param name="active">trueで表示</param>
		public void NextButtonActive(bool active)
		{

			// A page stays recorded as answered only while its answer stands.
			if(active && !answer_page.Contains(page_number.ToString("d2"))){
				// The key is the current page_number in two digits, so page 3 gives "03". The
				// answer is tied to the page being shown, not to the caller.
				answer_page.Add(page_number.ToString("d2"));
				// On page max_page the send button takes Next's role. Choosing an answer there
				// shows it, and clearing every answer hides it again.
				if(page_number < max_page){
					IsNextButtonActive = true;
				}else{
					IsTransmissionActive = true;
				}
            }
            else
            {
				if (!active) answer_page.Remove(page_number.ToString("d2"));
				if (page_number < max_page)
				{
					IsNextButtonActive = active;
				}
				else
				{
					IsTransmissionActive = active;
				}
			}
		}

		/// <summary>
		/// 回答データ作成
		/// </summary>
		/// <returns>データ</returns>
		protected string DataCreate()
		{
			IsBackButtonActive = false;
			IsTransmissionActive = false;

			// Six pages give "&1,0&abc&0,1&&&", 15 characters, and ToString(1, 11) keeps
			// "1,0&abc&0,1". The cut lands on separators only when the first and last two pages
			// return empty Data.
			var builder = new StringBuilder();
			for (int i = 0; i < page_list.Count; i++)
			{
				// A page whose input was never touched has null Data, which Append skips, leaving
				// an empty field.
				builder.Append(page_list[i].Data);
				builder.Append("&");
			}

			// Pages without answers add empty fields, so a checkbox, free text and checkbox
			// sequence gives "1,0&abc&0,1", or "1,0&&0,1" with the free text left empty. Only the
			// fields of the first page and the last two (sending, thank-you) are dropped.
			var data = builder.ToString(1, builder.Length - 4);

			// Building the data also switches the view, so callers receive the string with the
			// sending page already shown.
			TransmissionNow();

			return data;
		}


		/// <summary>
		/// 送信中
		/// </summary>
		void TransmissionNow()
		{
			IsTitleLabelActive = false;
			page_list[page_number].IsActive = false;
			// The second-to-last page is shown while sending. TransmissionEnd later replaces it
			// with the last page.
			page_list[page_list.Count - 2].IsActive = true;
		}

		/// <summary>
		/// 送信終了
		/// </summary>
		protected void TransmissionEnd()
		{
			// Needs a ラスト entry, just as SetWordingLabel needs タイトル. Its question becomes the
			// title and its subtitle fills wording_label[1].
			var linedata = GetLineData("ラスト");
			TitleLabel = linedata.Question;
			LastWordingLabel = linedata.SubTitle;
			IsTitleLabelActive = true;

			page_list[page_list.Count - 2].IsActive = false;
			page_list[page_list.Count - 1].IsActive = true;

			//もう表示しない
			PlayerPrefs.SetInt("アンケート", 1);

		}



		/// <summary>
		/// インプットデータの形式
		/// </summary>
		public class LineData
		{
			/// <summary>
			/// Question lines fill answers and leave subtitle null. タイトル and ラスト lines fill
			/// subtitle and leave answers empty. Answers returns a new array copied from the list
			/// on every read.
			/// </summary>
			string tag;
			string question;
			List<string> answers = new List<string>();
			string subtitle;

			/// <summary>
			/// アンケートの質問用
			/// </summary>
			/// <param name="_tag">Tag.</param>
			/// <param name="_question">Question.</param>
			/// <param name="_answers">Answers.</param>
			public LineData(string _tag, string _question, string[] _answers)
			{
				tag = _tag;

				question = _question;

				answers.AddRange(_answers);
			}

			/// <summary>
			/// タイトル・ラストの時に使う
			/// </summary>
			/// <param name="_tag">Tag.</param>
			/// <param name="_question">Question.</param>
			/// <param name="_subtitle">Subtitle.</param>
			public LineData(string _tag, string _question, string _subtitle)
			{
				tag = _tag;

				question = _question;

				subtitle = _subtitle;
			}

			/// <summary>
			/// 格納してあるタグ
			/// </summary>
			/// <value>"タイトル"</value>
			public string Tag { get { return tag; } }


			/// <summary>
			/// アンケートの質問
			/// </summary>
			/// <value>アンケートの質問文</value>
			public string Question { get { return question; } }


			/// <summary>
			/// サブタイトルの制御
			/// </summary>
			/// <value>入力したサブタイトル</value>
			public string SubTitle { get { return subtitle; } }


			/// <summary>
			/// アンケートの回答
			/// </summary>
			/// <value>アンケートの回答</value>
			public string[] Answers { get { return answers.ToArray(); } }

		}
    }
}
