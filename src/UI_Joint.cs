/*
 * Sets two digit sprites from the current stage number's tens and ones digits; for example, stage
 * 27 gives menu_no_02 and menu_no_07.
 */
using UnityEngine;

public class UI_Joint : MonoBehaviour
{
    public GameObject obj;

    public UISprite st_num_01;
    public UISprite st_num_10;

    public void Init()
    {
        var st_number10 = (GameManager.stage_num / 10) % 10;
        var st_number01 = (GameManager.stage_num / 1) % 10;

        st_num_10.spriteName = "menu_no_0" + st_number10;
        st_num_01.spriteName = "menu_no_0" + st_number01;
    }
}
