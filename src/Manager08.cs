/*
 * Runs one stage's puzzles on top of GameManager. Taps on scene objects open close-up screens
 * through events, and two keypads pass each digit to a Quest_Tenkey. Clearing the first keypad
 * reveals the right door and re-enables the right-move button; input_clear then stops
 * LocationEvent from hiding that button again. Using the cymbal item sends the owl to the right
 * perch. Clearing the second keypad plays the door animation, and DoorAnimaEnd starts the stage
 * clear. Most feedback runs in coroutines that disable colliders or hide toolbars for fixed
 * delays.
 */
using UnityEngine;
using System.Collections;
public class Manager08:GameManager{
	public TextEvent[] serifu;//0;OpenText   1:OwlText   2:miniitemText
	public GameObject backet;
	public GameObject rightdoor;//右扉
	public GameObject itemcymbal;
	public Animator door;//右でアニメーション
	public Animator owl;

	private bool rightflg;//右扉
	private bool flyowl;
	private int woodcnt;
	private int bookcnt;
	public GameObject[] books_obj;
	public GameObject books_after_obj;
	public GameObject books_back_obj;
	private bool shake_finish;
	public Quest_Tenkey st08_input;
	public GameObject[] st08_input_btn;
	public GameObject[] st08_confirm_lamp;
	public GameObject[] st08_clear_lamp;
	private bool input_clear;

	public GameObject st08_anime;
	IEnumerator coroutine;
	public TweenAlpha[] st08_owls_anime;
	public GameObject st08_flyowl;
	public GameObject[] perch_right;
	public Quest_Tenkey st08_tenkey;
	public GameObject[] st08_tenkey_btn;
	public GameObject[] st08_tenkeyconfirm_lamp;
	public GameObject[] st08_tenkey_lamp;

	protected override void Awake() {
		base.Awake();
	}

	/// <summary>
	/// Waits for the base setup first, then shows the toolbars with the right-move button hidden;
	/// the short wait comes before the input blocker is removed.
	/// </summary>
	protected override IEnumerator Start() {
		yield return StartCoroutine(base.Start());

		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		ui.tool.move.btn_right.SetActive(false);
		yield return new WaitForSeconds(0.01f);
		ui.ui_blocker.SetActive(false);
	}

	protected override void StageUpdate() {
	}
	
	protected override void Gimmic(UnityEngine.Transform obj3d = null, UnityEngine.Transform obj2d = null) {
		base.Gimmic(obj3d, obj2d);

		string object3dName = string.Empty;
		string object2dName = string.Empty;

		if(obj3d != null) {
			object3dName = obj3d.name;
		}

		if(obj2d != null) {
			object2dName = obj2d.name;
		}
	}

	/// <summary>
	/// On screen 0 the right-move button stays hidden until the first keypad is cleared.
	/// </summary>
	public override void LocationEvent(int screen_num){
		switch(screen_num){
		case 0:
			if(!input_clear) ui.tool.move.btn_right.SetActive(false);
			break;
		}
	}
	
	public override void TapBtnAction(string text_gimmic = "") {
		base.TapBtnAction(text_gimmic);
	}
	
	public override void BackBtnAction() {
		base.BackBtnAction();
	}
	
	public void IInputDoorAfter(){
		door.Play("move");
		AudioController.Play("door");
	}
	
	public void DoorAnimaEnd(){
		StartCoroutine(events.PreStageClear());
	}
	
	public void OnArmor(){
		events.UpscreenShow("UpArmor",serifu[0],2);
	}
	
	public void OnBook(){
		events.UpscreenShow("UpText",serifu[0],4);
	}
	
	public void OnFood(){
		events.UpscreenShow("Up_Bait",serifu[0],6);
	}
	
	/// <summary>
	/// Each call advances one step: book 0 becomes book 1, then book 2, and the third call hides
	/// book 2 and calls ShakeAfter. bookcnt stops at 2, so any later call runs ShakeAfter again.
	/// </summary>
	public void BooksShake(){
		switch(bookcnt){
		case 0:
			books_obj[0].SetActive(false);
			books_obj[1].SetActive(true);
			bookcnt++;
			break;
		case 1:
			books_obj[1].SetActive(false);
			books_obj[2].SetActive(true);
			bookcnt++;
			break;
		case 2:
			books_obj[2].SetActive(false);
			ShakeAfter();
			break;
		}//switch
	}
	
	/// <summary>
	/// Makes the object behind the books tappable only once shaking has finished.
	/// </summary>
	public void ShakeAfter(){
		shake_finish = true;
		books_after_obj.SetActive(true);
		books_back_obj.GetComponent<Collider>().enabled = true;
	}
	
	public void BooksBackHint(){
		events.UpscreenShow("UpBackHint",serifu[0],0);
	}
	
	public void UpInput_01(){
		events.UpscreenShow("St08_WallInput01",serifu[0],10);
	}
	
	public void UpInput_02(){
		events.UpscreenShow("UpTenkey",serifu[0],10);
	}

	public void BtnSt08Input01(GameObject obj){
		StartCoroutine(St08Input01Animation(obj));
	}
	
	/// <summary>
	/// The digit is the name with "St08_Input_0" removed, so "St08_Input_03" gives 3; any other
	/// name form makes int.Parse throw. The lamp for the current input count lights right away. The
	/// collider stays off for the tween's duration to block repeat taps, and only then is the digit
	/// submitted.
	/// </summary>
	IEnumerator St08Input01Animation(GameObject obj){
		AudioController.Play("inputbutton");
		TweenScale btn_tween = obj.GetComponent<TweenScale>();
		int digit = int.Parse(obj.transform.name.Replace("St08_Input_0", string.Empty));
		st08_confirm_lamp[st08_input.input_cnt].SetActive(true);
		obj.GetComponent<Collider>().enabled = false;
		btn_tween.ResetToBeginning();
		btn_tween.PlayForward();
		yield return new WaitForSeconds(btn_tween.duration);
		obj.GetComponent<Collider>().enabled = true;
		st08_input.TenkeyInput(digit);
	}

	public void St08Input01Ng(){
		AudioController.Play("decorrect");
		StartCoroutine(St08Input01NgAnimation());
	}

	/// <summary>
	/// Clears all confirm lamps and shows the failure lamp for 1.5 s, with both input buttons
	/// disabled until it goes out.
	/// </summary>
	IEnumerator St08Input01NgAnimation(){
		for(int i=0; i<st08_confirm_lamp.Length; i++){
			st08_confirm_lamp[i].SetActive(false);
		}
		st08_clear_lamp[1].SetActive(true);
		st08_input_btn[0].GetComponent<Collider>().enabled = false;
		st08_input_btn[1].GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(1.5f);
		st08_clear_lamp[1].SetActive(false);
		st08_input_btn[0].GetComponent<Collider>().enabled = true;
		st08_input_btn[1].GetComponent<Collider>().enabled = true;
	}

	public void St08Input01Clear(){
		AudioController.Play("correct");
		StartCoroutine(St08Input01ClearAnimation());
	}

	/// <summary>
	/// Sets input_clear before anything else so LocationEvent no longer hides the right button.
	/// Toolbars are hidden for the 1.5 s lamp display, then the close-up is closed and the right
	/// door shown.
	/// </summary>
	IEnumerator St08Input01ClearAnimation(){
		st08_clear_lamp[0].SetActive(true);
		st08_input_btn[0].GetComponent<Collider>().enabled = false;
		st08_input_btn[1].GetComponent<Collider>().enabled = false;
		input_clear = true;
		ui.tool.top.obj.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ui.tool.move.btn_right.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		events.UpscreenClose();
		rightdoor.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		ui.tool.top.obj.SetActive(true);
	}

	public void OnCymbal(){
		events.ItemGet(25,"on");
		itemcymbal.SetActive(false);
		events.UpscreenShow("item_8_cymbal",serifu[2],0);
	}
	
	public void UseCymbal(){
		// The two checks are separate substring tests, so "Item25" and "_u" only have to appear
		// somewhere in item_state.
		if(item.item_state.Contains("Item25") && item.item_state.Contains("_u")){
			AudioController.Play("cymbal");
			events.ItemUse(25);
			StartCoroutine(OwlMove());
		}
	}
	
	public void OnBacketUp(){
		events.UpscreenShow("UpBacket",serifu[0],8);
	}

	/// <summary>
	/// Toolbars stay hidden while the owl flies. After 2 s flyowl is set and the flap loop stops,
	/// but only when it next checks its condition. The owl then appears on the second right perch.
	/// </summary>
	IEnumerator OwlMove (){
		ui.tool.top.obj.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		st08_anime.SetActive(false);
		StartCoroutine(OwlFlyAnimation());
		st08_flyowl.GetComponent<TweenPosition>().PlayForward();
		yield return new WaitForSeconds(2f);
		flyowl = true;
		AudioController.Stop("owl");
		st08_flyowl.SetActive(false);
		perch_right[0].SetActive(false);
		perch_right[1].SetActive(true);
		ui.tool.move.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		ui.tool.top.obj.SetActive(true);
		events.UpscreenShow("UpText",serifu[1],0);
	}

	/// <summary>
	/// One loop pass takes four 0.5 s waits (2 s) and plays the frames in the order 0, 1, 2, 1.
	/// flyowl is tested only between passes, so a pass already under way runs to its end.
	/// </summary>
	IEnumerator OwlFlyAnimation(){
		float wait_time = 0.5f;
		while(!flyowl){
			AudioController.Play("owl");
			st08_owls_anime[0].PlayForward();
			yield return new WaitForSeconds(wait_time);
			st08_owls_anime[0].PlayReverse();
			st08_owls_anime[1].PlayForward();
			yield return new WaitForSeconds(wait_time);
			st08_owls_anime[1].PlayReverse();
			st08_owls_anime[2].PlayForward();
			yield return new WaitForSeconds(wait_time);
			AudioController.Play("owl");
			st08_owls_anime[2].PlayReverse();
			st08_owls_anime[1].PlayForward();
			yield return new WaitForSeconds(wait_time);
			st08_owls_anime[1].PlayReverse();
		}
	}
	
	public void BtnSt08Tenkey(GameObject obj){
		StartCoroutine(St08TenkeyAnimation(obj));
	}
	
	/// <summary>
	/// The digit comes from the name after removing "Tenkey_0". The button is hidden for 0.2 s as
	/// press feedback before the digit goes to the keypad.
	/// </summary>
	IEnumerator St08TenkeyAnimation(GameObject obj){
		AudioController.Play("inputbutton");
		int digit = int.Parse(obj.transform.name.Replace("Tenkey_0", string.Empty));
		st08_tenkeyconfirm_lamp[st08_tenkey.input_cnt].SetActive(true);
		obj.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		obj.SetActive(true);
		st08_tenkey.TenkeyInput(digit);
	}
	
	public void St08TenkeyNg(){
		AudioController.Play("decorrect");
		StartCoroutine(St08TenkeyNgAnimation());
	}
	
	/// <summary>
	/// All buttons are re-shown first, because one may still be hidden by its 0.2 s press. After
	/// 0.1 s the lamps are cleared and the buttons are hidden for the 1.5 s failure display.
	/// </summary>
	IEnumerator St08TenkeyNgAnimation(){
		for(int i=0; i< st08_tenkey_btn.Length; i++){
			st08_tenkey_btn[i].SetActive(true);
			}
		yield return new WaitForSeconds(0.1f);
		for(int i=0; i<st08_tenkeyconfirm_lamp.Length; i++){
			st08_tenkeyconfirm_lamp[i].SetActive(false);
		}
		st08_tenkey_lamp[1].SetActive(true);
		for(int i=0; i< st08_tenkey_btn.Length; i++){
			st08_tenkey_btn[i].SetActive(false);
			}
		yield return new WaitForSeconds(1.5f);
		st08_tenkey_lamp[1].SetActive(false);
		for(int i=0; i<st08_tenkey_btn.Length; i++){
			st08_tenkey_btn[i].SetActive(true);
		}
	}

	public void St08TenkeyClear(){
		AudioController.Play("correct");
		StartCoroutine(St08TenkeyClearAnimation());
	}

	/// <summary>
	/// Colliders are disabled for good. After the lamp shows, the move and action bars stay hidden
	/// while the door opens; only the top bar comes back, 1.5 s later.
	/// </summary>
	IEnumerator St08TenkeyClearAnimation(){
		st08_tenkey_lamp[0].SetActive(true);
		for(int i=0; i<st08_tenkey_btn.Length; i++){
			st08_tenkey_btn[i].GetComponent<Collider>().enabled = false;
		}
		ui.tool.top.obj.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		yield return new WaitForSeconds(1.5f);
		events.UpscreenClose();
		ui.tool.move.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		IInputDoorAfter();
		yield return new WaitForSeconds(1.5f);
		ui.tool.top.obj.SetActive(true);
	}
	
	public void WoodOwls(){
		events.UpscreenShow("UpText",serifu[1],2);
	}
}
