using UnityEngine;

public class Test : MonoBehaviour
{
    public AppliQuestionnaire answer;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// ボタンを押したら各回答へ
    /// </summary>
    public void OnAnswer()
    {
        // Setting IsActive on the questionnaire does nothing if it was already answered or not yet
        // built; this test button hides itself either way.
        answer.IsActive = true;
        gameObject.SetActive(false);
    }


}
