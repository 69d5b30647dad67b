using UnityEngine;

namespace UIQuestionnaire
{
	/// <summary>
	/// 入力スペース
	/// </summary>
	public class InputSpace : AnswerTypeBase
	{

		/// <summary>
		/// 親コンポーネント
		/// </summary>
		QuestionnairePage parentobj;


		/// <summary>
		/// 回答データ
		/// </summary>
		/// <value>回答文字</value>
		public string Data { get; private set; }


		/// <summary>
		/// 初期処理
		/// </summary>
		public void Init(QuestionnairePage parent)
		{
			parentobj = parent;
		}

		/// <summary>
		/// 入力変更イベント
		/// </summary>
		/// <param name="input">入力スペースオブジェクト</param>
		public void OnChenged(UIInput input)
		{
			//改行は消す
			Data = input.value.Replace("\n", string.Empty);

			//入力された場合次のページへ
			parentobj.NextButtonActive((Data.Length >= 1));

		}


	}
}
