using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// テンキー入力の判定。押された数字をanswer(インスペクターで設定)と比べ、answerの桁数がそろったら
/// manaに func_name + "Clear"(正解) か func_name + "Ng"(不正解) をSendMessageする。
/// 例: func_nameが"St08Tenkey"ならManager08.St08TenkeyClear / St08TenkeyNg。
/// </summary>
public class Quest_Tenkey : MonoBehaviour
{
	public GameManager mana;
	public string func_name;
	public List<int> answer = new List<int>();

	// 今までに入力された桁数(判定のあと0に戻る)
	public int input_cnt { get; private set; }
	private List<int> pushes = new List<int>();

	public void TenkeyInput(int digit)
	{
		pushes.Add(digit);
		input_cnt++;
		if(input_cnt < answer.Count)
		{
			return;
		}

		// 判定したら次の入力は1桁目から
		bool clear = pushes.ListEqual(answer);
		pushes.Clear();
		input_cnt = 0;
		mana.SendMessage(func_name + (clear ? "Clear" : "Ng"));
	}
}
