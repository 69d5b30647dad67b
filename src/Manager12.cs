/*
 * Runs one escape stage: it hands out the starting items, then reacts to taps by opening close-up
 * screens, splitting or rejoining the cane, and tracking three stage flags. StageUpdate enables
 * the picture collider only while the art is not down and the item state holds Item29 with _u. A
 * first tap on the door-back art with Item27 selected reveals the broken wall, and the next tap
 * starts the stage clear. TenkeyAfter slides the door open and, one second later, sets doormove so
 * that OnAfterDoor begins showing its text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager12 : GameManager {

    public GameObject wallbreak;
    public Collider viewpic;
    public List<TextEvent> serifs = new List<TextEvent>();

    public TweenPosition door;

    private bool artdown;
    private bool wallbreakflg;
    private bool doormove;
    private int woodcnt;

    /// <summary>物体経過</summary>
    protected override void Awake() {
        base.Awake();
    }

    /// <summary>初期化</summary>
    protected override IEnumerator Start() {
        // The items are granted before base.Start runs. The right-move button is hidden here and
        // hidden again by LocationEvent for screen 0.
        events.ItemGet((int)ITEM_NAME.ORIMONOBASAMI,"on");
        events.ItemGet((int)ITEM_NAME.CANE,"on");
        events.ItemGet((int)ITEM_NAME.MATCH,"on");
        events.ItemGet((int)ITEM_NAME.GASOLINE,"on");
        yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        ui.tool.move.btn_right.SetActive(false);
        yield return new WaitForSeconds(0.01f);
        ui.ui_blocker.SetActive(false);
    }

    /// <summary>ステージ固有のアップデート</summary>
    protected override void StageUpdate() {
        if(!artdown){
            if(item.item_state.Contains("Item29")&&item.item_state.Contains("_u")){
                viewpic.enabled = true;
            }else{
                viewpic.enabled = false;
            }
        }else{
            viewpic.enabled = false;
        }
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
                // 常時表示関連はここ
                ui.tool.move.btn_right.SetActive(false);
                break;
        }
    }

    /// <summary>一個前の画面に戻る要求</summary>
    public override void TapBtnAction(string text_gimmic = "") {
        base.TapBtnAction(text_gimmic);
    }

    public override void BackBtnAction() {
        base.BackBtnAction();
    }

    //  ついて分解

    public void CaneDisassembly(){
        // Swaps the cane for a sword and a sheath. The up screen is closed both before and after
        // the item changes, and only then is Up_Cane shown.
        events.ItemUse((int)ITEM_NAME.CANE);
        events.UpscreenClose();
        events.ItemGet((int)ITEM_NAME.SWORD,"on");
        events.ItemGet((int)ITEM_NAME.SHEATH,"on");
        events.UpscreenClose();
        events.UpscreenShow("Up_Cane",serifs[0],8);
    }

    public void OnUpCane_Sword(){
        // Reverses CaneDisassembly: with Item28 selected, both halves are consumed and the cane
        // comes back. OnUpCane_Sheath does the same with Item27 selected.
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

    public void OnUpItemCane(){
        events.UpscreenShow("Up_ItemCane",serifs[0],0);
    }

    //　検索フォーム

    public void OnInput(){
        events.UpscreenShow("UpInput", serifs[1], 2);
    }

    public void OnDoorBackArt(){
        // wallbreakflg makes this a two-step gimmick: the first successful tap only reveals
        // wallbreak, and later taps start PreStageClear. Without the item, only the text is shown
        // and nothing else changes.
        if(!wallbreakflg){
            if(item.item_state.Contains("Item27")&&item.item_state.Contains("_u")){
                wallbreak.SetActive(true);
                wallbreakflg = true;
            }else{
                events.UpscreenShow("Text_Up",serifs[1],8);
            }
        }else{
            StartCoroutine(events.PreStageClear());
        }
    }

    public void OnWallArt(){
        events.UpscreenShow("Up_WallPic",serifs[1],0);
    }

    /// <summary>
    /// artdown changes only through ArtDownTrue and ArtDownFalse. It picks which screen OnArt shows
    /// and, while true, keeps viewpic disabled in StageUpdate.
    /// </summary>
    public void ArtDownTrue(){
        artdown = true;
    }

    public void ArtDownFalse(){
        artdown = false;
    }


    public void OnArt(){
        if(artdown){
            events.UpscreenShow("Up_Art",serifs[1],6);
        }else{
            events.UpscreenShow("Text_Up",serifs[1],4);
        }
    }

    public void OnAfterDoor(){
        if(doormove){
            events.UpscreenShow("Text_Up",serifs[1],10);
        }
    }

    public void TenkeyAfter(){
        ui.tool.move.obj.SetActive(false);
        events.UpscreenClose();
        door.PlayForward();
        StartCoroutine(IDoorAfter());
    }

    /// <summary>
    /// The move tool stays hidden from TenkeyAfter onward. The action tool returns and OnAfterDoor
    /// responds only after this one-second wait has passed.
    /// </summary>
    IEnumerator IDoorAfter(){
        yield return new WaitForSeconds(1f);
        doormove = true;
        ui.tool.action.obj.SetActive(true);
    }
}
