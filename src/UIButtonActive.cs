/*
 * Button handlers that show a given object, or play the button sound and then hide it.
 */
using UnityEngine;

public class UIButtonActive : MonoBehaviour
{
    // E V E N T--------

    public void Active(GameObject button)
    {
        button.SetActive(true);
    }

    public void InActive(GameObject button)
    {
        AudioController.Play("ボタン");
        button.SetActive(false);
    }
}
