/*
 * Lays out and switches the game's toolbars: a top bar, a bottom bar, a movement-arrow panel and
 * an action-button panel, each grouped in an Inspector-set struct. Init offsets their anchors by
 * values saved in PlayerPrefs and hides the movement and action panels. Later calls switch which
 * buttons are active, update the labels, slide the sub-item list and fade both bars through
 * ImageFade coroutines.
 */
using UnityEngine;
using System.Collections;

public class UI_Toolbar : MonoBehaviour
{
    [System.Serializable]
    public struct TopToolbar
    {
        public GameObject obj;
        public GameObject btn_menu; //"メニュー" story,tips,close
        public UILabel location_label; //ルーム名
    }

    [System.Serializable]
    public struct BottomToolbar
    {
        public GameObject obj;
        public UILabel name_labels; // ("movement": display location name)

        public GameObject btn_story;
        public GameObject btn_hint;
        public GameObject btn_keyitem; //galleryもみたい
        public GameObject btn_keyitemclose;
        public GameObject btn_menu; //"other"

        public TweenPosition  subitem;
    }

    [System.Serializable]
    public struct BtnMove
    {
        public GameObject obj;
        public GameObject btn_left;
        public GameObject btn_right;
        public GameObject btn_center; //仮置き
    }

    [System.Serializable]
    public struct BtnAction
    {
        public GameObject obj;
        public GameObject btn_tap;   //"タップ：文章早送り"
        public GameObject btn_back;  //"戻る"
        public GameObject btn_close; 
    }

    public TopToolbar   top;
    public BottomToolbar    bottom;

    public BtnMove  move;
    public BtnAction action;

    public void Init()
    {
        // Offsets are stored as floats and truncated to int; 100 is used when no value has been
        // saved.
        int tool_top = (int)PlayerPrefs.GetFloat("tool_top", 100);
        int tool_bottom = (int)PlayerPrefs.GetFloat("tool_bottom", 100);
        
        var top_sprite = top.obj.GetComponent<UI2DSprite>();
        var bottom_sprite = bottom.obj.GetComponent<UI2DSprite>();
        var btn_move = move.obj.GetComponent<UI2DSprite>();
        var btn_action = action.obj.GetComponent<UI2DSprite>();

        // The top bar spans 150 units and moves down by tool_top: with the default of 100, its
        // anchors become top -100 and bottom -250.
        top_sprite.topAnchor.absolute = 0      - tool_top;
        top_sprite.bottomAnchor.absolute = -150   - tool_top;

        // The bottom bar, the move panel and the action panel share an 80-unit band raised by
        // tool_bottom: the default of 100 gives bottom 100 and top 180.
        bottom_sprite.topAnchor.absolute = 80  + tool_bottom;
        bottom_sprite.bottomAnchor.absolute = 0   + tool_bottom;

        btn_move.topAnchor.absolute = 80  + tool_bottom;
        btn_move.bottomAnchor.absolute = 0   + tool_bottom;

        btn_action.topAnchor.absolute = 80  + tool_bottom;
        btn_action.bottomAnchor.absolute = 0   + tool_bottom;

        //Below panel
        move.obj.SetActive(false);
        action.obj.SetActive(false);

        action.btn_back.SetActive(false);
        action.btn_close.SetActive(false);
        action.btn_tap.SetActive(false);
    }

    /// <summary>
    /// Returns without any change when no name label is assigned; LocationLabelChange has no such
    /// check.
    /// </summary>
    public void NameLabelChange(string name)
    {
        if (bottom.name_labels == null)
        {
            return;
        }

        bottom.name_labels.text = name;
    }

    public void LocationLabelChange(string name)
    {
        top.location_label.text = name;
    }

    /// <summary>
    /// All three buttons are turned off first, so at most one is active afterward; any other name
    /// leaves none shown.
    /// </summary>
    public void BtnActionChange(string btn_name) //Change buttons by BackGroundType.
    {
        action.btn_tap.SetActive(false);
        action.btn_back.SetActive(false);
        action.btn_close.SetActive(false);

        if (btn_name == "tap")
        {
            action.btn_tap.SetActive(true);
        }
        else if (btn_name == "back")
        {
            action.btn_back.SetActive(true);
        }
        else if (btn_name == "close")
        {
            action.btn_close.SetActive(true);
        }
    }

    /// <summary>
    /// Values other than 0, 1 or 2 leave the arrows as they were, and btn_center is never changed
    /// here.
    /// </summary>
    public void BtnMoveChange(int screen_num) //Change buttons by BackGroundType.
    {
        if (screen_num == 0) //left & right ， arrow keys both.
        {
            move.btn_left.SetActive(true);
            move.btn_right.SetActive(true);
        }
        else if (screen_num == 1) //left ， arrow keys left only.
        {
            move.btn_left.SetActive(true);
            move.btn_right.SetActive(false);
        }
        else if (screen_num == 2) //right ， arrow keys right only.
        {
            move.btn_left.SetActive(false);
            move.btn_right.SetActive(true);
        }
        //  Centerはスクリーン種別で作りません

    }

    //サブアイテムリストの表示/非表示
    public void SubItemChange(bool show)
    {
        // Only one of the two key-item buttons has its collider enabled at a time, matching the
        // direction the sub-item tween last played.
        if (show) //true の時は閉じる方の絵に変える
        {
            var keyitem_sprite = bottom.btn_keyitem.GetComponent<UISprite>();

            bottom.subitem.PlayForward();

            keyitem_sprite.spriteName = "btn_keyitemclose";
            bottom.btn_keyitem.GetComponent<Collider2D>().enabled = false;
            bottom.btn_keyitemclose.GetComponent<Collider2D>().enabled = true;
        }
        else
        {
            var keyitem_sprite = bottom.btn_keyitem.GetComponent<UISprite>(); 

            bottom.subitem.PlayReverse();

            keyitem_sprite.spriteName = "btn_keyitem";

            bottom.btn_keyitem.GetComponent<Collider2D>().enabled = true;
            bottom.btn_keyitemclose.GetComponent<Collider2D>().enabled = false;
        }
    }

    /// <summary>
    /// Starts both bar fades in parallel and then waits the given time, so a caller yielding on
    /// this coroutine resumes after that duration. Any other fade string returns at once.
    /// </summary>
    public IEnumerator ToolbarFade(string fade, float time)
    {
        ImageFade top_fade = top.obj.GetComponent<ImageFade>();
        ImageFade bottom_fade = bottom.obj.GetComponent<ImageFade>();

        if (fade == "fade_in")
        {
            StartCoroutine(top_fade.FadeStart(time));
            StartCoroutine(bottom_fade.FadeStart(time));
            yield return new WaitForSeconds(time);
        }
        else if(fade == "fade_out")
        {
            StartCoroutine(top_fade.FadeReverse(time));
            StartCoroutine(bottom_fade.FadeReverse(time));
            yield return new WaitForSeconds(time);
        }
    }

    /// <summary>
    /// Resets the ImageFade on both bars immediately, with no waiting.
    /// </summary>
    public void ToolbarFadeReset()
    {
        ImageFade top_fade = top.obj.GetComponent<ImageFade>();
        ImageFade bottom_fade = bottom.obj.GetComponent<ImageFade>();

        top_fade.FadeReset();
        bottom_fade.FadeReset();
    }
}
