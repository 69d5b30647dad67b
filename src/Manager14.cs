/*
 * Runs the fireplace stage as tap handlers on top of GameManager. It starts with five items, lets
 * the cane be split and rejoined, and toggles a box open and shut. The snow globe is freed once
 * both screws are taken out with Item18 selected. A correct entry on the three-button panel sends
 * TenkeyAfter, which hides the top and move tools and plays the fireplace animation.
 * FirePlaceAnimaEnd then starts the stage clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager14 : GameManager {

    public GameObject itemsnow;
    public GameObject up_itemsnow;

    public GameObject up_screw_left;
    public GameObject up_screw_right;

    public GameObject globe_snow;

    public Animator fireplace;

    /// <summary>シリアルリスト</summary>
    public List<TextEvent> serifs = new List<TextEvent>();

    /// <summary>
    /// Counts removed screws. Each screw object hides on its own tap, so tapping the two different
    /// screws brings the count to 2.
    /// </summary>
    private int screwcnt;
    private bool switchon;

    private bool boxopen;

    /// <summary>物体経過</summary>
    protected override void Awake() {
        base.Awake();
    }

    /// <summary>初期化</summary>
    protected override IEnumerator Start() {
        // アイテムリストを取得、持っているアイテムに持っていると書き込む
        events.ItemGet((int)ITEM_NAME.ORIMONOBASAMI,"on");
        events.ItemGet((int)ITEM_NAME.CANE,"on");
        events.ItemGet((int)ITEM_NAME.MATCH,"on");
        events.ItemGet((int)ITEM_NAME.GASOLINE,"on");
        // MINIBOX is granted here in addition to the four items that the other managers also
        // grant.
        events.ItemGet((int)ITEM_NAME.MINIBOX,"on");
        yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        ui.ui_blocker.SetActive(false);
    }

    /// <summary>ステージ固有のアップデート</summary>
    protected override void StageUpdate() {

    }

    /// <summary>ギミック動作</summary><param name='obj3d'>クリックされた3dオブジェクト</param><param name='obj2d'>クリックされた2dオブジェクト</param>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
        base.Gimmic(obj3d, obj2d);

        string name_3d = string.Empty;
        string name_2d = string.Empty;

        // ギミック処理
        if(obj3d != null) {
            name_3d = obj3d.name;
        }
        if(obj2d != null) {
            name_2d = obj2d.name;
        }

    }


    /// <summary>ヒエラルキーから呼び出されるFunc。カメラの位置判定</summary>
    public override void LocationEvent(int screen_num) {
        switch(screen_num) {
            case 0:
                break;
        }
    }

    /// <summary>一個前の画面に戻る要求</summary>
    public override void TapBtnAction(string text_gimmic = "") {
        base.TapBtnAction(text_gimmic);
    }

    public override void BackBtnAction() {
        base.BackBtnAction();
        // Leaving a close-up resets boxopen, so the next OnUpBox opens the box again and plays its
        // sound.
        boxopen = false;
    }

    public void OnUpCane(){
        events.ItemUse((int)ITEM_NAME.CANE);
        events.ItemGet((int)ITEM_NAME.SWORD,"on");
        events.ItemGet((int)ITEM_NAME.SHEATH,"on");
        events.UpscreenClose();
        events.UpscreenShow("Up_Cane",serifs[0],8);
    }

    public void OnUpCane_Sword(){
        if(item.item_state.Contains("Item28")&&item.item_state.Contains("_u")){
            events.ItemUse((int)ITEM_NAME.SWORD);
            events.ItemUse((int)ITEM_NAME.SHEATH);
            events.ItemGet((int)ITEM_NAME.CANE,"on");
            events.UpscreenClose();
            events.UpscreenShow("item_cane_03",serifs[0],10);
        }
    }

    public void OnUpCane_Sheath(){
        if(item.item_state.Contains("Item27")&&item.item_state.Contains("_u")){
            events.ItemUse((int)ITEM_NAME.SWORD);
            events.ItemUse((int)ITEM_NAME.SHEATH);
            events.ItemGet((int)ITEM_NAME.CANE,"on");
            events.UpscreenClose();
            events.UpscreenShow("item_cane_03",serifs[0],10);
        }
    }


    // たんす

    public void OnUpBox(){
        // This box has no entry step: each tap flips boxopen and swaps between the open and shut
        // screens.
        if(!boxopen){
            boxopen = true;
            events.UpscreenClose();
            events.UpscreenShow("Up_ItemBox_Open",null,0);
            AudioController.Play("open");
        }else{
            boxopen = false;
            events.UpscreenClose();
            events.UpscreenShow("item_8_box",null,0);
        }
    }

    // 机

    public void OnDesk(){
        events.UpscreenShow("UpDesk",serifs[1],4);
    }

    //　スノードーム　ネジ

    public void OnScrewLeft(){
        // Needs Item18 selected. Whichever screw comes second shows the text, and 0.1 seconds
        // later the snow globe's close-up collider is enabled. For example, right then left gives
        // screwcnt 1, then 2, and the branch runs.
        if(item.item_state.Contains("Item18")&&item.item_state.Contains("_u")){
            up_screw_left.SetActive(false);
            screwcnt++;
            if(screwcnt>=2){
                events.TextShow(serifs[1],6);
                StartCoroutine(ISnowCol());
            }
        }
    }
    public void OnScrewRight(){
        if(item.item_state.Contains("Item18")&&item.item_state.Contains("_u")){
            up_screw_right.SetActive(false);
            screwcnt++;
            if(screwcnt>=2){
                events.TextShow(serifs[1],6);
                StartCoroutine(ISnowCol());
            }
        }
    }
    IEnumerator ISnowCol(){
        yield return new WaitForSeconds(0.1f);
        up_itemsnow.GetComponent<Collider>().enabled = true;
    }

    public void OnUpSnowDoom(){
        // Takes the globe only once both screws are out, hiding both the scene globe and the
        // close-up globe objects.
        if(screwcnt>=2){
            events.ItemGet((int)ITEM_NAME.GLOBESNOW,"on");
            itemsnow.SetActive(false);
            up_itemsnow.SetActive(false);
            events.UpscreenClose();
            events.UpscreenShow("item_7_snow_globe",serifs[0],0);
        }
    }
    public void OnUpItemSnowDoom(){
        events.UpscreenClose();
        events.UpscreenShow("Up_SnowGlobe",serifs[1],8);
    }

    public void OnInput(){
        events.UpscreenShow("UpInput",serifs[1],0);
    }

    public void TenkeyAfter(){
        // The top and move tools stay hidden from here on, so no navigation is available while the
        // fireplace animation plays.
        events.UpscreenClose();
        ui.tool.top.obj.SetActive(false);
        ui.tool.move.obj.SetActive(false);
        fireplace.Play("move");
        AudioController.Play("door");
    }

    public void FirePlaceAnimaEnd(){
        // Final step: starts events.PreStageClear as a coroutine on this manager.
        StartCoroutine(events.PreStageClear());
    }

    public void OnFirePlace(){
        events.UpscreenShow("UpFirePlace",serifs[1],2);
    }


}
