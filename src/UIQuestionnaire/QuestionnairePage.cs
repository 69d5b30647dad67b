/*
 * One questionnaire page. Init takes the parsed tag, question and answers from QuestionnaireBase,
 * picks the input type, and initialises and shows the child object of that type. The Data property
 * then reads that child's answer. The input child reports its answer state through
 * NextButtonActive, which forwards to the parent questionnaire.
 */
using UnityEngine;

namespace UIQuestionnaire
{
	/// <summary>
	/// アンケートの各ページ
	/// </summary>
	public class QuestionnairePage : MonoBehaviour
	{
		/// <summary>
		/// ページの種類
		/// </summary>
		public enum AnswerType
		{
			FirstPage,
			CheckBox,
			RadioButton,
			InputSpace,
			Transmission,
			LastPage,
		}

		/// <summary>
		/// 回答の入力方法
		/// </summary>
		[SerializeField]
		AnswerType type;

		/// <summary>
		/// 質問文のラベル
		/// </summary>
		[SerializeField]
		UILabel question_label;

		/// <summary>
		/// 親コンポーネント
		/// </summary>
		QuestionnaireBase parentobj;

		/// <summary>
		/// Init assigns only the field that matches type, and Data reads just that one.
		/// </summary>
		CheckBox checkbox;

		RadioButton radiobutton;

		InputSpace input;

		AnimatedAlpha alpha;

		/// <summary>
		/// キャッシュ済みかどうか
		/// </summary>
		bool cache_flag;


		/// <summary>
		/// 回答の入力方法
		/// </summary>
		public AnswerType Type { get { return type; } }


		/// <summary>
		/// 回答データ
		/// </summary>
		/// <value>入力方法ごとの回答</value>
		public string Data
		{
			get
			{
				// Returns string.Empty for FirstPage, Transmission and LastPage. It returns null
				// for an input whose child has not yet stored an answer.
				var data = string.Empty;
				if (type == AnswerType.CheckBox)
				{
					data = checkbox.Data;
				}
				else if (type == AnswerType.RadioButton)
				{
					data = radiobutton.Data;
				}
				else if (type == AnswerType.InputSpace)
				{
					data = input.Data;
				}
				return data;
			}
		}


		/// <summary>
		/// アクティブ判定
		/// </summary>
		/// <value> trueになると表示 </value>
		public bool IsActive { get { return CacheGameObject.activeSelf; } set { CacheGameObject.SetActive(value); } }


		/// <summary>
		/// キャッシュ GameObject
		/// </summary>
		public GameObject CacheGameObject { get; private set; }


		/// <summary>
		/// キャッシュ Transform
		/// </summary>
		public Transform CacheTransform { get; private set; }


		void Awake()
		{
			Cache();
		}

		/// <summary>
		/// コンポーネントのキャッシュ
		/// </summary>
		public void Cache()
		{
			// QuestionnaireBase.Awake can call this for fixed pages before their own Awake runs,
			// and the second call returns here.
			if (cache_flag)
			{
				return;
			}
			CacheGameObject = gameObject;
			CacheTransform = transform;
			alpha = CacheGameObject.GetComponent<AnimatedAlpha>();
			cache_flag = true;
		}

		/// <summary>
		/// 初期処理
		/// </summary>
		/// <param name="parent">親コンポーネント</param>
		/// <param name="tag">入力方法のタグ</param>
		/// <param name="question">質問文</param>
		/// <param name="answers">回答</param>
		public void Init(QuestionnaireBase parent, string tag, string question, string[] answers)
		{
			parentobj = parent;

			// Tested before type is overwritten below, so the serialized type decides whether the
			// question label is written.
			if (type != AnswerType.FirstPage && type != AnswerType.LastPage && type != AnswerType.Transmission)
			{
				question_label.text = question;
			}

			// Any tag other than チェックボックス or ラジオボタン becomes InputSpace, and the answers are then
			// not used.
			if (tag == "チェックボックス")
			{
				type = AnswerType.CheckBox;
			}
			else if (tag == "ラジオボタン")
			{
				type = AnswerType.RadioButton;
			}
			else
			{
				type = AnswerType.InputSpace;
			}

			// The child must be named exactly as the enum value, for example "RadioButton". If it
			// is missing, FindChild returns null and GetComponent below throws.
			var child = CacheTransform.FindChild(type.ToString());

			if (type == AnswerType.CheckBox)
			{
				checkbox = child.GetComponent<CheckBox>();
				checkbox.Init(this, answers);
				checkbox.IsActive = true;
			}
			else if (type == AnswerType.RadioButton)
			{
				radiobutton = child.GetComponent<RadioButton>();
				radiobutton.Init(this, answers);
				radiobutton.IsActive = true;
			}
			else if (type == AnswerType.InputSpace)
			{
				input = child.GetComponent<InputSpace>();
				input.Init(this);
				input.IsActive = true;
			}
		}

		/// <summary>
		/// 次へボタンの表示を親に伝える
		/// </summary>
		/// <param name="active">trueで表示</param>
		public void NextButtonActive(bool active = true)
		{
			// QuestionnaireBase records the answer under its own current page_number.
			parentobj.NextButtonActive(active);
		}
	}
}
