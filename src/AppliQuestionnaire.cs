using System.Collections;
using UnityEngine;
using UIQuestionnaire;

/// <summary>
/// アプリ用アンケート
/// </summary>
public class AppliQuestionnaire : QuestionnaireBase
{
    /// <summary>
    /// 回答するボタン
    /// </summary>
    public void OnAnswer()
    {
        AnswerButton();
    }

    /// <summary>
    /// 回答しないボタン
    /// </summary>
    public void OnNoAnswer()
    {
        NoAnswerButton();
    }

    /// <summary>
    /// 後で回答ボタン
    /// </summary>
    public void OnLaterAnswer()
    {
        LaterAnswerButton();
    }

    /// <summary>
    /// 送信ボタン
    /// </summary>
    public void OnTransmission()
    {
        // The built answer string is only logged. ITransmission sends nothing and just waits one
        // frame.
        var data = DataCreate();
        Debug.Log("Data--->" + data);
        // Started by name, so renaming ITransmission would fail at run time with no compile error.
        StartCoroutine("ITransmission");
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    public void OnClose()
    {
        // Closing keeps the survey eligible to show again, unlike OnNoAnswer.
        LaterAnswerButton();
    }

    /// <summary>
    /// 送信処理
    /// </summary>
    IEnumerator ITransmission()
    {
        yield return null;
        TransmissionEnd();
    }
}
