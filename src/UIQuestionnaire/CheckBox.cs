using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace UIQuestionnaire
{
    /// <summary>
    /// チェックボックスの制御
    /// </summary>
    public class CheckBox : AnswerTypeBase
    {
        /// <summary>
        /// ここの回答
        /// </summary>
        [SerializeField]
        UILabel[] answer_labels;


		/// <summary>
		/// 親コンポーネント
		/// </summary>
		QuestionnairePage parentobj;


		/// <summary>
		/// データ格納用
		/// </summary>
		Dictionary<string, string> datas = new Dictionary<string, string>();


		/// <summary>
		/// データでデータ
		/// </summary>
		/// <value>データ</value>
		public string Data { get; private set; }


	    /// <summary>
	    /// 初期値
	    /// </summary>
	    /// <param name="answers">回答の数だけ格納</param>
		public void Init(QuestionnairePage parent, string[] answers)
		{
			//こっちは親オブジェクトのフラグを管理したいので親から格納するように変えとく
			parentobj = parent;


			// Extra answers beyond the number of labels are dropped, and extra labels keep their
			// text.
			for (int i = 0; i < answer_labels.Length && i < answers.Length; i++ )
			{
				answer_labels[i].text = answers[i];
			}

		}

		/// <summary>
		/// チェックボックスのイベント
		/// </summary>
		/// <param name="selected">GameObjectの名前取得用</param>
		public void OnCheckBox(UIToggle selected)
		{

			// Entries are keyed by toggle object name, so toggles that share a name share one
			// entry.
			if(!datas.ContainsKey(selected.name)){
				//キー(次の押したときに先に登録したものと重複したときのエラー回避用)
				datas.Add(selected.name, (selected.value) ? "1" : "0");
			}else{
				datas[selected.name] = (selected.value) ? "1" : "0";
			}

			var builder = new StringBuilder();

			//回答の取得
			foreach(var label in answer_labels){
				// One value per answer in label order, "0" for a box never clicked. For example,
				// clicking the third box then the first of four gives "1,0,1,0".
				string value;
				builder.Append(datas.TryGetValue(label.GetComponentInParent<UIToggle>().name, out value) ? value : "0");
				builder.Append(",");
			}

			//データの格納
			Data = builder.ToString().TrimEnd(',');

			//答えが一つでも選ばれていたら次のページへ
			parentobj.NextButtonActive(Data.Contains("1"));
		}
    }
}
