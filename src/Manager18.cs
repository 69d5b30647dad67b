using UnityEngine;
using System.Collections;

public class Manager18 : GameManager {
	/********************************************************/
	//	操作オブジェクト
	public GameObject screwminus, shelfdriver, minusdriver;
	public TweenPosition dish00, dish01, dish02, dish03, dish04;
	public Animator door;
	/********************************************************/
	//	パラメーター
	int leftcnt, rightcnt;
    bool pedestalok;
    /// <summary>
    /// Each dishNNflg records whether its tween last played forward, so the next tap on that dish
    /// plays it the other way.
    /// </summary>
    bool dish00flg, dish01flg, dish02flg, dish03flg, dish04flg, dish05flg;
    bool driver_plus, driver_minus, shelfok, shelfopen;
	/********************************************************/
	//	集計オブジェクト
	public TextEvent[] serifu;
  /// <summary>
  /// Shown while the assembled ドライバー carries item 9 and hidden while it carries item 22.
  /// OnPlus_Driver reads it to return the right tip, and the two screw handlers read it to decide
  /// which screw can turn.
  /// </summary>
  public GameObject driver_top_minus;
  public GameObject[] up_shelf;
  public GameObject stand_screw,shelf_box;
  public GameObject[] Pins,Pin_01, Pin_02, Pin_03, Pin_04;
  public GameObject[] Pin_01_dummy, Pin_02_dummy, Pin_03_dummy, Pin_04_dummy;
  public GameObject[] Pin_01_stand, Pin_02_stand, Pin_03_stand, Pin_04_stand;
  public GameObject shelf_up_box, shelf_set_box;
  public GameObject stand_box_lock, stand_box_unlock, stand_box_unlock_dummy;
  /// <summary>
  /// Pin digits entered so far, as text. KeySet never makes it longer than four characters.
  /// SetStandBox and KeyReset compare it with "2130".
  /// </summary>
  string input_pin = string.Empty;

	protected override void Awake(){
		base.Awake();
	}
	/// <summary>
	/// The four items are granted before base.Start runs. The action and move tools are shown only
	/// after base.Start finishes, and ui_blocker is hidden one short wait later.
	/// </summary>
	protected override IEnumerator Start(){
		events.ItemGet((int)ItemIndex.ドライバー, "on");
		events.ItemGet((int)ItemIndex.杖, "on");
		events.ItemGet((int)ItemIndex.にせ彫金彫刻国家資格認定証, "on");
		events.ItemGet((int)ItemIndex.ジグソーＡ, "on");

		yield return StartCoroutine(base.Start());

		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		yield return new WaitForSeconds(0.01f);
		ui.ui_blocker.SetActive(false);
	}

	/********************************************************/
	//	クリック処理
	/********************************************************/
	protected override void StageUpdate(){
	}
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null){
		base.Gimmic(obj3d, obj2d);
		string name_3d = string.Empty;
		string name_2d = string.Empty;
		if(obj3d != null){
			name_3d = obj3d.name;
		}
		if(obj2d != null){
			name_2d = obj2d.name;
		}		
	}
	/********************************************************/
	//	ロケーション時のイベント処理
	/********************************************************/
	public override void LocationEvent(int screen_num){
		switch (screen_num) {
			case 0:
				break;
			case 1:
				break;
			default:
				break;
		}
	}
	/********************************************************/
	//	ボタン用処理
	//	2D関連のギミックチェック用(戻る、ズーム等)
	/********************************************************/
	public override void TapBtnAction(string text_gimmic = ""){
		base.TapBtnAction(text_gimmic);
	}
	/********************************************************/
	//	back用メソッド
	//	戻るボタンを押下した場合の処理
	/********************************************************/
	public override void BackBtnAction(){
		base.BackBtnAction();
    // Leaving a close-up also closes the shelf back to up_shelf[0] and hides the locked stand-box
    // image that a wrong pin shows.
    OnUpShelf(false);
    stand_box_lock.SetActive(false);
	}
	/********************************************************/
  //  8/6決定仕様
	//	杖を取る
	/********************************************************/
	public void OnUpCane(){
    // Splits 杖 into 剣 and 折れてない杖. OnUpCane_Sword and OnUpCane_Sheath do the reverse when Item28 or
    // Item27 is used on them.
    events.ItemUse((int)ItemIndex.杖);
    events.ItemGet((int)ItemIndex.剣, "on");
    events.ItemGet((int)ItemIndex.折れてない杖, "on");
    events.UpscreenClose();
    events.UpscreenShow("Up_Cane",serifu[2], 16);
	}
	/********************************************************/
  //  8/6決定仕様
	//	柄を合体
	/********************************************************/
	public void OnUpCane_Sword(){
		if(item.item_state.Contains("Item28") && item.item_state.Contains("_u")){
      events.ItemUse((int)ItemIndex.剣);
      events.ItemUse((int)ItemIndex.折れてない杖);
      events.ItemGet((int)ItemIndex.杖, "on");
      events.UpscreenClose();
      events.UpscreenShow("item_cane_03",serifu[2], 18);
		}
	}
	/********************************************************/
  //  8/6決定仕様
	//	石突きを合体
	/********************************************************/
	public void OnUpCane_Sheath(){
		if(item.item_state.Contains("Item27") && item.item_state.Contains("_u")){
      events.ItemUse((int)ItemIndex.剣);
      events.ItemUse((int)ItemIndex.折れてない杖);
      events.ItemGet((int)ItemIndex.杖, "on");
      events.UpscreenClose();
      events.UpscreenShow("item_cane_03",serifu[2], 18);
		}
	}
	/********************************************************/
	//	ドアオープン処理
	/********************************************************/
	IEnumerator DoorOpen(){
		// Runs 0.5 s after ClearAction's 1 s wait. It closes the close-up and hides the top and
		// move tools before the door "move" state plays.
		yield return new WaitForSeconds(0.5f);
		events.UpscreenClose();
    ui.tool.top.obj.SetActive(false);
    ui.tool.move.obj.SetActive(false);
		door.Play("move");
		AudioController.Play("door");
	}
	/// <summary>
	/// Starts events.PreStageClear. InputAfter-style stage clearing here goes only through this
	/// method.
	/// </summary>
	public void DoorAnimaEnd(){
		StartCoroutine(events.PreStageClear());
	}
	/********************************************************/
	//	テーブルフォーカス
	/********************************************************/
	public void OnRoundTable(){
		events.UpscreenShow("Up_Table",serifu[0], 0);
	}
	/********************************************************/
	//	台フォーカス
	/********************************************************/
	public void OnPedestal(){
		events.UpscreenShow("Up_Pedestal", serifu[0], 4);
	}
	/********************************************************/
	//	マイナスドライバー取得
	/********************************************************/
	public void OnItemDriver_Minus(){
		// Item 9 is the loose tip that OnUpDriverMinus and OnDriver_Handle later join with item
		// 21.
		events.ItemGet(9, "on");
    minusdriver.SetActive(false);
		events.UpscreenClose();
    events.UpscreenShow("item_3_screwdriver_minus", serifu[2], 0);
	}
	/********************************************************/
  //  8/6決定仕様
	//	マイナスドライバーの合体
	/********************************************************/
	public void OnUpDriverMinus(){
		// Both item 9 and item 21 are consumed and replaced by ドライバー. Showing driver_top_minus
		// marks that tip 9 is the one fitted.
		if(item.item_state.Contains("Item21") && item.item_state.Contains("_u")){
			events.ItemUse(9);
			events.ItemUse(21);
			events.ItemGet((int)ItemIndex.ドライバー, "on");
      driver_top_minus.SetActive(true);
      events.UpscreenClose();
      events.UpscreenShow("item_7_driver",serifu[2], 10);
		}
	}
	/********************************************************/
  //  8/6決定仕様
	//	プラスドライバーの合体
	/********************************************************/
	public void OnDriver_Plus(){
		if(item.item_state.Contains("Item21") && item.item_state.Contains("_u")){
			events.ItemUse(22);
			events.ItemUse(21);
			events.ItemGet((int)ItemIndex.ドライバー, "on");
      driver_top_minus.SetActive(false);
      events.UpscreenClose();
      events.UpscreenShow("item_7_driver",serifu[2], 10);
		}
	}
	/********************************************************/
  //  8/6決定仕様
	//	マイナスまたはプラスドライバーの合体
	/********************************************************/
	public void OnDriver_Handle(){
    // Joins whichever tip the gate finds, checking Item9 before Item22. driver_top_minus is shown
    // for tip 9 and hidden for tip 22, the same as OnUpDriverMinus and OnDriver_Plus.
    if(item.item_state.Contains("Item9") && item.item_state.Contains("_u")){
			events.ItemUse(9);
			events.ItemUse(21);
			events.ItemGet((int)ItemIndex.ドライバー, "on");
      driver_top_minus.SetActive(true);
      events.UpscreenClose();
      events.UpscreenShow("item_7_driver",serifu[2], 10);
    }else if(item.item_state.Contains("Item22") && item.item_state.Contains("_u")){
			events.ItemUse(22);
			events.ItemUse(21);
			events.ItemGet((int)ItemIndex.ドライバー, "on");
      driver_top_minus.SetActive(false);
      events.UpscreenClose();
      events.UpscreenShow("item_7_driver",serifu[2], 10);
		}
	}
	/********************************************************/
  //  8/6決定仕様
	//	ドライバーの分解
	/********************************************************/
	public void OnPlus_Driver(){
    // Reverses the join. With driver_top_minus shown, the driver becomes items 9 and 21; otherwise
    // it becomes items 22 and 21, and the flag is left as it is.
    if(driver_top_minus.activeSelf){
      events.ItemUse((int)ItemIndex.ドライバー);
      events.ItemGet(9, "on");
      events.ItemGet(21, "on");
      driver_top_minus.SetActive(true);
      events.UpscreenClose();
      events.UpscreenShow("item_7_screwdriver",serifu[2], 8);
    }else{
      events.ItemUse((int)ItemIndex.ドライバー);
      events.ItemGet(22, "on");
      events.ItemGet(21, "on");
      events.UpscreenClose();
      events.UpscreenShow("item_7_screwdriver",serifu[2], 8);
    }
	}

  /********************************************************/
  //  食器コーナーフォーカス
  /********************************************************/
  public void OnDining(){
    events.UpscreenShow("Up_Dining",serifu[0],2);
  }
  /********************************************************/
  //  食器1
  /********************************************************/
  public void OnDish00(){
    // Each tap flips the flag, so the dish alternates between sliding out and sliding back.
    if(!dish00flg){
      dish00.PlayForward();
      dish00flg = true;
    }else{
      dish00.PlayReverse();
      dish00flg = false;
    }
  }
  /********************************************************/
  //  食器2
  /********************************************************/
  public void OnDish01(){
    if(!dish01flg){
      dish01.PlayForward();
      dish01flg = true;
    }else{
      dish01.PlayReverse();
      dish01flg = false;
    }
  }
  /********************************************************/
  //  食器3
  /********************************************************/
  public void OnDish02(){
    if(!dish02flg){
      dish02.PlayForward();
      dish02flg = true;
    }else{
      dish02.PlayReverse();
      dish02flg = false;
    }
  }
  /********************************************************/
  //  食器4
  /********************************************************/
  public void OnDish03(){
    if(!dish03flg){
      dish03.PlayForward();
      dish03flg = true;
    }else{
      dish03.PlayReverse();
      dish03flg = false;
    }
  }
  /********************************************************/
  //  食器5
  /********************************************************/
  public void OnDish04(){
    if(!dish04flg){
      dish04.PlayForward();
      dish04flg = true;
    }else{
      dish04.PlayReverse();
      dish04flg = false;
    }
  }
  /********************************************************/
  //  本棚フォーカス
  /********************************************************/
  public void OnShelf(){
    events.UpscreenShow("Up_Shelf",serifu[0],6);
    // Opening the shelf close-up throws away a partly entered pin, unless the pin is already
    // solved.
    KeyReset();
  }
  /********************************************************/
  //  8/6決定仕様
  //  up_shelf開閉
  /********************************************************/
  public void OnUpShelf(bool open){
      // Exactly one of the two shelf images is shown, with up_shelf[1] for open. BackBtnAction
      // calls this with false.
      if(open){
        up_shelf[0].SetActive(false);
        up_shelf[1].SetActive(true);
      }else{
        up_shelf[1].SetActive(false);
        up_shelf[0].SetActive(true);
      }
  }
  /********************************************************/
  //  8/6決定仕様
  //  本棚のねじ
  /********************************************************/
  public void OnUpShelfScrew(){
    // Needs Item18 and driver_top_minus hidden, meaning tip 22 is fitted. It removes shelfdriver
    // and turns on up_shelf[0]'s collider so the shelf can be opened.
    if((item.item_state.Contains("Item18") && item.item_state.Contains("_u")) && !driver_top_minus.activeSelf){
          shelfdriver.SetActive(false);
          up_shelf[0].GetComponent<Collider>().enabled = true;
    }
  }
  /********************************************************/
  //  8/6決定仕様
  //  スタンドのネジ
  /********************************************************/
  public void OnUpStandScrew(){
    // Needs Item18 and driver_top_minus shown, meaning tip 9 is fitted. Hiding stand_screw is what
    // lets SetStandBox move past its text entry 8.
    if((item.item_state.Contains("Item18") && item.item_state.Contains("_u")) && driver_top_minus.activeSelf){
          stand_screw.SetActive(false);
    }
  }

  /********************************************************/
  //  8/6決定仕様
  //  boxの取得
  /********************************************************/
  public void OnBox(){
    // Gives item 35, the box that SetShelfBox places and that KeySet swaps for item 39 once the
    // pin is solved.
    events.ItemGet(35, "on");
    events.UpscreenShow("item_3_stand",serifu[2],12);
    shelf_box.SetActive(false);
  }
  /********************************************************/
  //  8/6決定仕様
  //  boxの設置
  /********************************************************/
  public void SetShelfBox(){
    // Only with Item35 does the box appear on the shelf and do the Pins get colliders, which
    // allows KeySet input. Without it, only text entry 0 is shown.
    if(item.item_state.Contains("Item35") && item.item_state.Contains("_u")){
      shelf_up_box.SetActive(true);
      shelf_set_box.SetActive(false);
      events.TextShow(serifu[1],2);
      for(int i = 0;i<Pins.Length;i++){
        Pins[i].GetComponent<Collider>().enabled = true;
      }
    }else{
      events.TextShow(serifu[1],0);
    }
  }
  /********************************************************/
  //  8/6決定仕様
  //  stand_boxの設置
  /********************************************************/
  public void SetStandBox(){
    // Accepts Item35 or Item39 (whole or solved box). With the screw gone: a four-digit "2130"
    // unlocks; any other four digits show the lock image and text 4; fewer digits show text 6.
    // With the screw still there, text 8 is shown. Without either box, nothing happens.
    if((item.item_state.Contains("Item35") || item.item_state.Contains("Item39")) && item.item_state.Contains("_u") && !stand_screw.activeSelf && input_pin.Length == 4){
      if(input_pin == "2130"){
        AudioController.Play("key");
        events.TextShow(serifu[1],10);
        StartCoroutine(ClearAction());
      }else{
        stand_box_lock.SetActive(true);
        events.TextShow(serifu[1],4);
      }
    }else if((item.item_state.Contains("Item35") || item.item_state.Contains("Item39")) && item.item_state.Contains("_u") && !stand_screw.activeSelf){
      events.TextShow(serifu[1],6);
    }else if((item.item_state.Contains("Item35") || item.item_state.Contains("Item39")) && item.item_state.Contains("_u") && stand_screw.activeSelf){
      events.TextShow(serifu[1],8);
    }
  }
  /// <summary>
  /// Hides all three tool panels before the 1 s wait. DoorOpen then adds another 0.5 s before the
  /// door moves.
  /// </summary>
  IEnumerator ClearAction(){
    stand_box_unlock.SetActive(true);
    stand_box_unlock_dummy.SetActive(true);
    ui.tool.top.obj.SetActive(false);
    ui.tool.move.obj.SetActive(false);
    ui.tool.action.obj.SetActive(false);
    yield return new WaitForSeconds(1.0f);
    StartCoroutine(DoorOpen());
  }
  /// <summary>
  /// digit, the pin button's number, is appended as text; e.g. presses 2, 1, 3, 0 build "2130".
  /// The pressed button hides itself, so each digit can be entered once per attempt.
  /// </summary>
  public void KeySet(int digit){
    Pins[digit].SetActive(false);
    // The number of digits already entered picks the slot. The stand arrays fill in reverse with
    // their own offsets, so for 2, 1, 3, 0 the indices are 2+2, 1+3, 3+1 and 0+4, which puts all
    // four at index 4. A call made with four digits already entered matches no case and only hides
    // the button.
    switch(input_pin.Length){
    case 0:input_pin = input_pin + digit;
      Pin_01[digit].SetActive(true);
      Pin_01_dummy[digit].SetActive(true);
      Pin_04_stand[digit+2].SetActive(true);
      break;
    case 1:input_pin = input_pin + digit;
      Pin_02[digit].SetActive(true);
      Pin_02_dummy[digit].SetActive(true);
      Pin_03_stand[digit+3].SetActive(true);
      break;
    case 2:input_pin = input_pin + digit;
      Pin_03[digit].SetActive(true);
      Pin_03_dummy[digit].SetActive(true);
      Pin_02_stand[digit+1].SetActive(true);
      break;
    case 3:input_pin = input_pin + digit;
      Pin_04[digit].SetActive(true);
      Pin_04_dummy[digit].SetActive(true);
      Pin_01_stand[digit+4].SetActive(true);
      break;
    }
    // Solving swaps item 35 for item 39 and hides the pins and the shelf box. From then on,
    // KeyReset leaves everything as it is.
    if(input_pin == "2130"){
      events.ItemUse(35);
      events.ItemGet(39, "on");
      events.UpscreenClose();
      events.UpscreenShow("item_3_stand_02",serifu[1],12);
      for(int i = 0;i<Pins.Length;i++){
        Pins[i].SetActive(false);
      }
      shelf_up_box.SetActive(false);
    }
  }
  public void KeyReset(){
    // Skipped once solved, so the finished pin stays shown.
    if(input_pin != "2130"){
      input_pin = string.Empty;
      // Resets digits 0 to 3 in each slot array and shows all four pin buttons again. Every entry
      // of the stand arrays is hidden, whatever their length.
      for(int i = 0;i < 4; i++){
        Pins[i].SetActive(true);
        Pin_01[i].SetActive(false);
        Pin_01_dummy[i].SetActive(false);
        Pin_02[i].SetActive(false);
        Pin_02_dummy[i].SetActive(false);
        Pin_03[i].SetActive(false);
        Pin_03_dummy[i].SetActive(false);
        Pin_04[i].SetActive(false);
        Pin_04_dummy[i].SetActive(false);
      }
      for(int i = 0;i < Pin_01_stand.Length; i++) Pin_01_stand[i].SetActive(false);
      for(int i = 0;i < Pin_02_stand.Length; i++) Pin_02_stand[i].SetActive(false);
      for(int i = 0;i < Pin_03_stand.Length; i++) Pin_03_stand[i].SetActive(false);
      for(int i = 0;i < Pin_04_stand.Length; i++) Pin_04_stand[i].SetActive(false);
    }

  }

  public void OnOpenBox(){
    // Steps back one close-up before showing the opened box with serifu[2] entry 14.
    events.UpscreenBack();
    events.UpscreenShow("Up_ItemBox_Open",serifu[2],14);
    AudioController.Play("open");
  }
}
