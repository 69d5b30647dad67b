/*
 * Saves a cleared stage to PlayerPrefs and reports it to a server; both methods read
 * GameManager.stage_num, which must already hold the cleared stage.
 */
using UnityEngine;
using System.Collections;

public class ClearManager : MonoBehaviour {

	/// <summary>
	/// ステージのセーブ＆ハイスコア取得
	/// </summary>
	public void StageSave()
	{
		//アプリを再起動してもデータは残ります。(消したい場合はClearSaveボタンを登録しよう。)
		
		//次のステージをアンロック＆最終クリアを残す
		PlayerPrefs.SetInt("StageNo", GameManager.stage_num);//クリア状況保存
		PlayerPrefs.SetInt("StageNo" + GameManager.stage_num, GameManager.stage_num);//ステージセレクトの鍵を解除

		// MyScore keeps the highest stage cleared: with it at 5, clearing stage 3 leaves 5 while
		// clearing stage 7 sets 7.
		if(!PlayerPrefs.HasKey("MyScore") || GameManager.stage_num > PlayerPrefs.GetInt("MyScore")) {
			PlayerPrefs.SetInt("MyScore", GameManager.stage_num);//ハイスコア
		}

		PlayerPrefs.SetString ("ClearStage" + GameManager.stage_num, "Clear");//クリア記録
	}

	/// <summary>
	/// いじっぱセーバー用
	/// ステージのサーバーへの送信
	/// </summary>
	/// <returns>The send.</returns>
	public IEnumerator ServerSend()
	{
		PririVan.PostData clearstage = new PririVan.PostData("clearstage", GameManager.stage_num);
		yield return StartCoroutine(PririVan.DataTransmission.LogToServer(false, clearstage));
	}
}
