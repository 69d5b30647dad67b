/*
 * Runs the owl stage as a set of tap handlers tied together by private flags. The treasure box
 * stays locked until the keypad sends InputAfter; after that, taps toggle it open and shut, and
 * BackBtnAction resets it to shut. OnItemFeed grants the feeding bottle, and using it on the bait
 * with Item26 selected plays the owl flight. The bait then needs two more taps: the first sets
 * keyflg and the second hands over the key through OnKey. The door accepts Item31 only after OnKey
 * sets clearflg; it then plays its animation, and DoorAnimaEnd starts the stage clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Manager13 : GameManager{
    //  CaneをSword、Sheathに分解

    public List<TweenAlpha> owlanimas = new List<TweenAlpha>();

    /// <summary>シリアルリスト</summary>
    public List<TextEvent> serifs = new List<TextEvent>();

    public GameObject armorsheath;
    public GameObject armorlight;
    public GameObject box_feed;
    public GameObject bait_feed;
    public GameObject itemkey;

    public GameObject owlanima;
    public GameObject afterowl;
    public GameObject keylight;
    public GameObject minibox;
    public GameObject owlbefore;

    public Animator door;

    /// <summary>
    /// These progress flags are set in puzzle order: boxunlock by InputAfter, owlflg by OnUpBait,
    /// flyowl by IOwlMove, keyflg by the next bait tap, and keyget and clearflg by OnKey. Only
    /// boxopen is ever set back, by the box toggles and by BackBtnAction.
    /// </summary>
    private bool boxopen;
    private bool boxunlock;
    private bool owlflg;
    private bool keyflg;
    private bool keyget;
    private bool flyowl;
    private bool clearflg;

    private int woodcnt;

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
        boxopen = false;
    }



    public void OnOwl(){
        events.UpscreenShow("Text_Up", serifs[1], 23);
    }


    public void OnBacket(){
        events.UpscreenShow("UpBacket", serifs[1], 21);
    }

    public void OnBackHint(){
        events.UpscreenShow("UpBackHint",serifs[1],19);
    }


    //　Caneの分解

    public void OnUpCane(){
        // Splits the cane into a sword and a sheath. OnUpCane_Sword, with Item28 selected, and
        // OnUpCane_Sheath, with Item27 selected, put it back together.
        events.ItemUse((int)ITEM_NAME.CANE);
        events.ItemGet((int)ITEM_NAME.SWORD,"on");
        events.ItemGet((int)ITEM_NAME.SHEATH,"on");
        events.UpscreenClose();
        events.UpscreenShow("Up_Cane",serifs[0],12);
    }

    public void OnUpCane_Sword(){
        if(item.item_state.Contains("Item28")&&item.item_state.Contains("_u")){
            events.ItemUse((int)ITEM_NAME.SWORD);
            events.ItemUse((int)ITEM_NAME.SHEATH);
            events.ItemGet((int)ITEM_NAME.CANE,"on");
            events.UpscreenClose();
            events.UpscreenShow("item_cane_03",serifs[0],14);
        }
    }

    public void OnUpCane_Sheath(){
        if(item.item_state.Contains("Item27")&&item.item_state.Contains("_u")){
            events.ItemUse((int)ITEM_NAME.SWORD);
            events.ItemUse((int)ITEM_NAME.SHEATH);
            events.ItemGet((int)ITEM_NAME.CANE,"on");
            events.UpscreenClose();
            events.UpscreenShow("item_cane_03",serifs[0],14);
        }
    }


    // 倒れた本を使う

    public void OnFallBook(){
        events.UpscreenShow("UpFallBooks",serifs[1], 9);
    }

    // 甲冑

    public void OnArmor(){
        events.UpscreenShow("UpArmor",serifs[1],11);
    }

    public void OnUpArmorSword(){
        // With Item28 selected, only the sheath is consumed, and the armor's sheath and light
        // objects appear.
        if(item.item_state.Contains("Item28")&&item.item_state.Contains("_u")){
            events.ItemUse((int)ITEM_NAME.SHEATH);
            armorsheath.SetActive(true);
            armorlight.SetActive(true);
            events.TextShow(serifs[1],0);
        }
    }

    public void OnUpArmorLight(){
        events.UpscreenShow("UpSwordLight",serifs[1],2);
    }

    // 宝箱

    public void OnUpItemBox(){
        // The box has three states: locked shows the keypad screen, unlocked and shut opens with a
        // sound, and open shuts again. boxopen decides between the last two.
        if(!boxunlock){
            events.UpscreenShow("Up_Input",serifs[1],17);
            // 暗証ナンバー入手
        }else{
            if(!boxopen){
                AudioController.Play("open");
                boxopen = true;
                events.UpscreenClose();
                events.UpscreenShow("Up_ItemBox_Open",null,0);
            }else{
                boxopen = false;
                events.UpscreenClose();
                events.UpscreenShow("item_8_box",null,0);
            }
        }
    }

    public void InputAfter(){
        boxunlock = true;
        events.UpscreenClose();
        events.UpscreenShow("item_8_box",null,0);
        // The box is first shown shut, then opened 0.5 seconds later by IBoxOpen. IBoxOpen sets
        // boxopen, so the next tap shuts the box.
        StartCoroutine(IBoxOpen());
    }

    IEnumerator IBoxOpen(){
        yield return new WaitForSeconds(0.5f);
        boxopen = true;
        events.UpscreenClose();
        events.UpscreenShow("Up_ItemBox_Open",null,0);
        AudioController.Play("open");
    }

    // エサ

    public void OnItemFeed(){
        events.ItemGet((int)ITEM_NAME.FEEDINGBOTTLE,"on");
        events.UpscreenClose();
        events.UpscreenShow("item_8_feed",serifs[0],2);
        box_feed.SetActive(false);
    }

    public void OnMiniBox(){
        events.ItemGet((int)ITEM_NAME.MINIBOX,"on");
        minibox.SetActive(false);
        events.UpscreenClose();
        events.UpscreenShow("item_1_box",serifs[0],0);
    }

    public void OnBait(){
        // The checks run from the latest stage back. Once keyget is set, only a Text_Up message
        // shows. With keyflg set, the tap takes the key. With owlflg set, the first tap only sets
        // keyflg, so the key needs a second tap. Before feeding, the Up_Bait close-up shows.
        if(!keyget){
            if(!keyflg){
                if(!owlflg){
                    events.UpscreenShow("Up_Bait",serifs[1],15);
                }else{
                    keyflg = true;
                    events.UpscreenShow("Text_Up", serifs[1], 6);
                }
            }else{
                OnKey();
            }
        }else{
            events.UpscreenShow("Text_Up",serifs[1],13);
        }
    }

    public void OnUpBait(){
        if(item.item_state.Contains("Item26")&&item.item_state.Contains("_u")){
            events.ItemUse((int)ITEM_NAME.FEEDINGBOTTLE);
            bait_feed.SetActive(true);
            owlflg = true;
            StartCoroutine(IOwlMove());
        }
    }

    IEnumerator IOwlMove(){
        // Hides the action, top and move tools for the owl flight and runs IOwlChange alongside
        // the position tween. After 2 seconds, flyowl ends that loop and the owl objects swap, but
        // only the action and top tools come back.
        yield return new WaitForSeconds(0.5f);
        ui.tool.action.obj.SetActive(false);
        ui.tool.top.obj.SetActive(false);
        events.UpscreenClose();
        ui.tool.move.obj.SetActive(false);
        owlanima.GetComponent<TweenPosition>().PlayForward();
        StartCoroutine(IOwlChange());
        yield return new WaitForSeconds(2f);
        flyowl = true;
        AudioController.Stop("owl");
        owlanima.SetActive(false);
        owlbefore.SetActive(false);
        afterowl.SetActive(true);
        events.UpscreenShow("Text_Up", serifs[1], 4);
        ui.tool.action.obj.SetActive(true);
        ui.tool.top.obj.SetActive(true);
    }

    IEnumerator IOwlChange(){
        // Cycles frames 0, 1, 2, 1 at 0.5 seconds each and plays the owl sound twice per cycle.
        // flyowl is read only at the top of the loop, so a cycle already in progress runs to its
        // end.
        while(!flyowl){
            AudioController.Play("owl");
            owlanimas[0].PlayForward();
            yield return new WaitForSeconds(0.5f);
            owlanimas[0].PlayReverse();
            owlanimas[1].PlayForward();
            yield return new WaitForSeconds(0.5f);
            owlanimas[1].PlayReverse();
            owlanimas[2].PlayForward();
            yield return new WaitForSeconds(0.5f);
            AudioController.Play("owl");
            owlanimas[2].PlayReverse();
            owlanimas[1].PlayForward();
            yield return new WaitForSeconds(0.5f);
            owlanimas[1].PlayReverse();
        }
    }

    public void OnKey(){
        keyget = true;
        clearflg = true;
        keylight.SetActive(false);
        events.ItemGet((int)ITEM_NAME.KEY,"on");
        events.UpscreenShow("item_10_key",serifs[0],4);
    }

    public void OnClearDoor(){
        // clearflg is set only by OnKey, so selecting Item31 before taking the key does nothing
        // here.
        if(item.item_state.Contains("Item31")&&item.item_state.Contains("_u")&&clearflg){
            events.ItemUse((int)ITEM_NAME.KEY);
            ui.tool.top.obj.SetActive(false);
            ui.tool.move.obj.SetActive(false);
            AudioController.Play("key");
            // The door sound follows the key sound by 0.2 seconds. The stage clear itself waits
            // for DoorAnimaEnd.
            door.Play("move");
            StartCoroutine(IDoorSound());
        }
    }

    IEnumerator IDoorSound(){
        yield return new WaitForSeconds(0.2f);
        AudioController.Play("door");
    }

    public void DoorAnimaEnd(){
        StartCoroutine(events.PreStageClear());
    }

}
