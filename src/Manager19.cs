/*
 * Drives one stage on top of GameManager, with the same starting items and tool setup as its
 * siblings. Actions that need an item only run when item.item_state contains that item's tag and
 * "_u". The items involved include the magnifying glass (6), the driver parts (21, 22), the ball
 * (16) and the gear (5). Taking both books on a side lets that bookstand slide. The art hides a
 * twelve-tile rotation puzzle, and solving it starts a timed chain: chain, bell, ball, chandelier,
 * gear, wall door, and finally events.PreStageClear. Each coroutine in the chain hides the tool
 * panels and later restores them.
 */
using UnityEngine;
using System.Collections;

public class Manager19 : GameManager {
	/********************************************************/
	//	操作オブジェクト
	public GameObject glass;
	public GameObject leftafter01, leftafter02, rightafter01, rightafter02;
	public GameObject leftstand, rightstand;
	public GameObject up_artglass;
	public GameObject leftbook01, leftbook02, rightbook01, rightbook02;
	public Animator door;
	/********************************************************/
	//	パラメーター
	int leftcnt, rightcnt;
	/// <summary>
	/// leftflg and rightflg turn true once the matching count reaches 2. Only then do
	/// OnLeftBookShelf and OnRightBookShelf move anything.
	/// </summary>
	bool leftflg, rightflg;
	/********************************************************/
	//	集計オブジェクト
	public TextEvent[] serifu;
  public GameObject puzzle_cover,bell_chain,bell_obj,ball_obj, up_ball,Chandelier,gear,wall_gear,wall_door;
  public GameObject[] puzzle_obj;
	/// <summary>
	/// One quarter-turn count per tile, from 0 to 3. Its twelve entries set how many digits
	/// CheckPuzzle compares, and puzzle_obj is indexed by the same tile numbers.
	/// </summary>
	int[] puzzle_state = new int [12];


	protected override void Awake(){
		base.Awake();
	}
	/// <summary>
	/// The starting items are granted first, then base.Start is awaited. The action and move tools
	/// appear afterwards, and ui_blocker goes off one short wait later.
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
	}
	/********************************************************/
	//	杖を取る
	/********************************************************/
	public void OnUpCane(){
    // Splits 杖 into 剣 and 折れてない杖. The two OnUpCane_* handlers below rejoin them when Item28 or
    // Item27 is used.
    events.ItemUse((int)ItemIndex.杖);
    events.ItemGet((int)ItemIndex.剣, "on");
    events.ItemGet((int)ItemIndex.折れてない杖, "on");
    events.UpscreenClose();
    events.UpscreenShow("Up_Cane",serifu[2], 4);
	}
	/********************************************************/
	//	柄を合体
	/********************************************************/
	public void OnUpCane_Sword(){
		if(item.item_state.Contains("Item28") && item.item_state.Contains("_u")){
      events.ItemUse((int)ItemIndex.剣);
      events.ItemUse((int)ItemIndex.折れてない杖);
      events.ItemGet((int)ItemIndex.杖, "on");
      events.UpscreenClose();
      events.UpscreenShow("item_cane_03",serifu[2], 6);
		}
	}
	/********************************************************/
	//	石突きを合体
	/********************************************************/
	public void OnUpCane_Sheath(){
		if(item.item_state.Contains("Item27") && item.item_state.Contains("_u")){
      events.ItemUse((int)ItemIndex.剣);
      events.ItemUse((int)ItemIndex.折れてない杖);
      events.ItemGet((int)ItemIndex.杖, "on");
      events.UpscreenClose();
      events.UpscreenShow("item_cane_03",serifu[2], 6);
		}
	}

	/********************************************************/
	//	ドライバーを取る
	/********************************************************/
	public void OnUpDriver(){
    // Breaks ドライバー into items 21 and 22. Both OnUpDriver_* handlers consume both parts again and
    // differ only in which tag they gate on.
    events.ItemUse((int)ItemIndex.ドライバー);
		events.ItemGet(21, "on");
		events.ItemGet(22, "on");
		events.UpscreenClose();
    events.UpscreenShow("Up_Driver",serifu[2], 8);
	}
	/********************************************************/
	//	ドライバー合体
	/********************************************************/
	public void OnUpDriver_Handle(){
		if(item.item_state.Contains("Item22") && item.item_state.Contains("_u")){
			events.ItemUse(21);
			events.ItemUse(22);
			events.ItemGet((int)ItemIndex.ドライバー, "on");
      events.UpscreenClose();
      events.UpscreenShow("item_7_driver",serifu[2], 10);
		}
	}
	/********************************************************/
	//	ドライバー合体
	/********************************************************/
	public void OnUpDriver_Plus(){
		if(item.item_state.Contains("Item21") && item.item_state.Contains("_u")){
			events.ItemUse(21);
			events.ItemUse(22);
			events.ItemGet((int)ItemIndex.ドライバー, "on");
      events.UpscreenClose();
      events.UpscreenShow("item_7_driver",serifu[2], 10);
		}
	}
	/********************************************************/
	//	メガネ
	/********************************************************/
	public void OnGlass(){
		// Item 6 is what OnArtMoya and OnBoxHint gate on.
		events.ItemGet(6, "on");
		glass.SetActive(false);
		events.UpscreenShow("item_2_magnifying_glass", null, 0);
	}
	/********************************************************/
	//	左本棚本（上）
	/********************************************************/
	public void OnLeftBook01(){
		leftbook01.SetActive(false);
		leftafter01.SetActive(true);
		// Each book hides itself when taken and adds one to its side's count. After the second
		// book of a side, that side's flag opens its bookstand. The right side works the same way.
		leftcnt++;
		if(leftcnt >= 2){
			leftflg = true;
		}
	}
	/********************************************************/
	//	左本棚本（下）
	/********************************************************/
	public void OnLeftBook02(){
		leftbook02.SetActive(false);
		leftafter02.SetActive(true);
		leftcnt++;
		if(leftcnt >= 2){
			leftflg = true;
		}
	}
	/********************************************************/
	//	右本棚本（上）
	/********************************************************/
	public void OnRightBook01(){
		rightbook01.SetActive(false);
		rightafter01.SetActive(true);
		rightcnt++;
		if(rightcnt >= 2){
			rightflg = true;
		}
	}
	/********************************************************/
	//	右本棚本（下）
	/********************************************************/
	public void OnRightBook02(){
		rightbook02.SetActive(false);
		rightafter02.SetActive(true);
		rightcnt++;
		if(rightcnt >= 2){
			rightflg = true;
		}
	}
	/********************************************************/
	//	左本棚移動
	/********************************************************/
	public void OnLeftBookShelf(){
		if(leftflg){
			// The stand slides out once. Turning off its collider keeps it from being triggered
			// again.
			leftstand.GetComponent<TweenPosition>().PlayForward();
			leftstand.GetComponent<Collider>().enabled = false;
		}
	}
	/********************************************************/
	//	右本棚移動
	/********************************************************/
	public void OnRightBookShelf(){
		if(rightflg){
			rightstand.GetComponent<TweenPosition>().PlayForward();
			rightstand.GetComponent<Collider>().enabled = false;
		}
	}
	/********************************************************/
	//	絵画フォーカス
	/********************************************************/
	public void OnArt(){
		events.UpscreenShow("Up_Art", serifu[0], 4);
	}
	/********************************************************/
	//	絵画拡大
	/********************************************************/
	public void OnUpArt(){
		events.UpscreenShow("Up_ArtBig", serifu[0], 6);
	}
	/********************************************************/
	//	入力英語（仮称）
	/********************************************************/
	public void OnInput(){
		events.UpscreenShow("Up_Input", null, 0);
	}
	/********************************************************/
	//	絵画持ち上げ
	/********************************************************/
	public void OnArtMoya(){
		if(item.item_state.Contains("Item6") && item.item_state.Contains("_u")){
			// With Item6, the glass overlay follows the tap. The mouse position is converted with
			// the main camera at depth -0.01 and written into the overlay's localPosition.
			// ReleaseArtMoya hides the overlay again.
			up_artglass.transform.localPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-0.01f));
			up_artglass.SetActive(true);
		}
		
	}
	/********************************************************/
	//	鍵穴
	/********************************************************/
	public void OnKeyHole(){
		events.UpscreenShow("Up_KeyHole", serifu[0], 0);
	}
	/********************************************************/
	//	絵画持ち上げ
	/********************************************************/
	public void ReleaseArtMoya(){
		up_artglass.SetActive(false);
	}
	/********************************************************/
	//	Input成功
	/********************************************************/
	public void InputAfter(){
		// Closes the close-up and hides the top and move tools, then plays the door. DoorAnimaEnd
		// below then starts the stage clear.
		events.UpscreenClose();
        ui.tool.top.obj.SetActive(false);
        ui.tool.move.obj.SetActive(false);
		door.Play("move");
		AudioController.Play("door");
	}
	public void DoorAnimaEnd(){
		StartCoroutine(events.PreStageClear());
	}
	/********************************************************/
	//	ブルーラベル開ける
	/********************************************************/
	public void OnOpenBox(){
		events.UpscreenClose();
    	events.UpscreenShow("Up_ItemBox_Open", null, 0);
    	AudioController.Play("open");
	}
	/********************************************************/
	//	ブルーラベルヒント
	/********************************************************/
	public void OnBoxHint(){
		// The hint close-up opens only with Item6. Otherwise the tap does nothing.
		if(item.item_state.Contains("Item6") && item.item_state.Contains("_u")){
			events.UpscreenShow("Up_Hint", serifu[1], 2);
		}		
	}

  public void OnArtBreak(){
    // Removing puzzle_cover with Item27 exposes the tiles that OnPuzzleUp and TogglePuzzle work
    // on.
    if(item.item_state.Contains("Item27") && item.item_state.Contains("_u")){
      puzzle_cover.SetActive(false);
      events.UpscreenShow("TextUp",serifu[1],0);
    }
  }
  public void OnPuzzleUp(){
      events.UpscreenShow("Up_Puzzle",serifu[1],4);
  }
  public void TogglePuzzle(int tile){
    AudioController.Play("inputbutton");
    // Each tap turns the tile another 90° about z, cycling 0→1→2→3→0. A tile at 3 goes back to 0°
    // on its next tap.
    if(puzzle_state[tile] == 3){
      puzzle_state[tile] = 0;
    }else{
      puzzle_state[tile] = puzzle_state[tile]+1;
    }
    switch(puzzle_state[tile]){
    case 0: puzzle_obj[tile].transform.localEulerAngles = new Vector3(0,0,0);break;
    case 1: puzzle_obj[tile].transform.localEulerAngles = new Vector3(0,0,90);break;
    case 2: puzzle_obj[tile].transform.localEulerAngles = new Vector3(0,0,180);break;
    case 3: puzzle_obj[tile].transform.localEulerAngles = new Vector3(0,0,270);break;
    }
    CheckPuzzle();
  }
  public void CheckPuzzle(){
    string puzzle = string.Empty;
    for(int i = 0;i<puzzle_state.Length;i++){
      puzzle = puzzle + puzzle_state[i];
    }
    // Each state is a single digit, so the string is always twelve characters; an untouched board
    // reads "000000000000". The target repeats 2,1,0,3: tile 0 at 180°, tile 1 at 90°, tile 2 at
    // 0°, tile 3 at 270°, and so on for the next two groups of four.
    if(puzzle == "210321032103"){
      for(int i = 0;i<puzzle_obj.Length;i++){
              puzzle_obj[i].GetComponent<Collider>().enabled = false;
      }
      StartCoroutine(CheinMove());
    }
  }
/********************************************************/
  public void OnBellChain(){
    // BellMove turns off bell_chain's collider, which CheinMove turned on, so the bell can be rung
    // once.
    StartCoroutine(BellMove());
  }
  IEnumerator CheinMove(){

      // The top and action tools go first, and the move tool goes after 1 s. All three come back,
      // and screen.blocker goes off, only after the 3 s chain tween. Only then does the chain get
      // its collider.
      events.TextShow(serifu[1],6);
      ui.tool.top.obj.SetActive(false);
      ui.tool.action.obj.SetActive(false);
      yield return new WaitForSeconds(1.0f);
      events.UpscreenClose();
      ui.tool.move.obj.SetActive(false);
      bell_chain.GetComponent<TweenPosition>().PlayForward();
      AudioController.Play("chain");
      screen.blocker.SetActive(true);
      yield return new WaitForSeconds(3.0f);
      bell_chain.GetComponent<Collider>().enabled = true;
      AudioController.Stop("chain");
      ui.tool.top.obj.SetActive(true);
      ui.tool.action.obj.SetActive(true);
      ui.tool.move.obj.SetActive(true);
      screen.blocker.SetActive(false);
  }
  IEnumerator BellMove(){
    ui.tool.top.obj.SetActive(false);
    ui.tool.action.obj.SetActive(false);
    ui.tool.move.obj.SetActive(false);
    // The bell animation starts at once and the ball drops 1 s later. After another 3 s the ball
    // becomes clickable for OnBallGet.
    bell_chain.GetComponent<Collider>().enabled = false;
    bell_obj.GetComponent<Animation>().Play();
    screen.blocker.SetActive(true);
    yield return new WaitForSeconds(1.0f);
    ball_obj.GetComponent<TweenPosition>().PlayForward();
    yield return new WaitForSeconds(3.0f);
    ball_obj.GetComponent<Collider>().enabled = true;
      ui.tool.top.obj.SetActive(true);
      ui.tool.action.obj.SetActive(true);
      ui.tool.move.obj.SetActive(true);
      screen.blocker.SetActive(false);
  }

/********************************************************/
  public void OnBallGet(){
    // Item 16 is what OnBallUse consumes to set off the chandelier.
    events.ItemGet(16, "on");
    events.UpscreenShow("item_6_pinball_ball",serifu[2],0);
    ball_obj.SetActive(false);
  }
  public void OnBallUse(){
		// The ball sprite appears in place and its collider goes off, so the chandelier sequence
		// starts only once.
		if(item.item_state.Contains("Item16") && item.item_state.Contains("_u")){
      events.ItemUse(16);
      up_ball.GetComponent<SpriteRenderer>().enabled = true;
      up_ball.GetComponent<Collider>().enabled = false;
      StartCoroutine(ChandelierMove());
		}
  }
  /// <summary>
  /// The chandelier tween gets 2 s of chain sound and 1 s of quiet. Then the gear appears, and it
  /// becomes clickable one more second later.
  /// </summary>
  IEnumerator ChandelierMove(){
      events.TextShow(serifu[1],8);
      ui.tool.top.obj.SetActive(false);
      ui.tool.action.obj.SetActive(false);
      yield return new WaitForSeconds(1.0f);
      events.UpscreenClose();
      ui.tool.move.obj.SetActive(false);
      Chandelier.GetComponent<TweenPosition>().PlayForward();
      AudioController.Play("chain");
      screen.blocker.SetActive(true);
      yield return new WaitForSeconds(2.0f);
      AudioController.Stop("chain");
      yield return new WaitForSeconds(1.0f);
      gear.SetActive(true);
      yield return new WaitForSeconds(1.0f);
      gear.GetComponent<Collider>().enabled = true;
      ui.tool.top.obj.SetActive(true);
      ui.tool.action.obj.SetActive(true);
      ui.tool.move.obj.SetActive(true);
      screen.blocker.SetActive(false);
  }

/********************************************************/
  public void OnGearGet(){
    // Item 5 is the gear that OnGearUse fits into the wall.
    events.ItemGet(5, "on");
    events.UpscreenShow("item_2_gear",serifu[2],2);
    gear.SetActive(false);
  }
  public void OnGearUse(){
		// With Item5, the gear is placed and the door sequence starts. Without it, serifu[0] entry
		// 8 is shown instead.
		if(item.item_state.Contains("Item5") && item.item_state.Contains("_u")){
      events.ItemUse(5);
      wall_gear.GetComponent<SpriteRenderer>().enabled = true;
      wall_gear.GetComponent<Collider>().enabled = false;
      StartCoroutine(DoorMove());
		}else{
      events.TextShow(serifu[0],8);
		}
  }
  public void OnBellObj(){
      events.UpscreenShow("TextUp",serifu[0],2);
  }

  IEnumerator DoorMove(){

      // From the tap, the waits are 1 s, 1 s (door shown), 0.5 s (frame 1), 0.5 s (frame 2) and
      // 0.5 s, so PreStageClear starts 3.5 s later. The tools are not restored in this sequence.
      events.TextShow(serifu[1],10);
      ui.tool.top.obj.SetActive(false);
      ui.tool.action.obj.SetActive(false);
      yield return new WaitForSeconds(1.0f);
      events.UpscreenClose();
      ui.tool.top.obj.SetActive(false);
      ui.tool.move.obj.SetActive(false);
      screen.blocker.SetActive(true);
      yield return new WaitForSeconds(1.0f);
      AudioController.Play("door");
      wall_door.SetActive(true);
      yield return new WaitForSeconds(0.5f);
      wall_door.GetComponent<SpriteController>().ChangeNum(1);
      yield return new WaitForSeconds(0.5f);
      wall_door.GetComponent<SpriteController>().ChangeNum(2);
      yield return new WaitForSeconds(0.5f);
      StartCoroutine(events.PreStageClear());
  }
/********************************************************/
}
