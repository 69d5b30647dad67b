/*
 * Holds the UI panel components that other managers reach through ui. InitUI readies the fade,
 * toolbar, menu and joint panels and hides the text box, but only in stage scenes.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	//内部クラスの参照
	//
	public UI_Toolbar tool;
	public UI_Menu menu;
	public UI_Joint joint;
	public UI_Hint hint;
	public UI_Clear clear;
	// ＵＩマネージャーはクラス内でクラスが必要
	public UI_Text text;
	public UI_Character chara;
	public UI_Fade fade;
	public UI_BackLog log;
	
	//各外部オブジェクトの参照
	public GameObject ui_blocker;

	private TextEvent text_event;
	
	//各UIの初期化
	public void InitUI()
	{
		if(GameManager.stage_num != -1)
		{
			fade.Init();
			tool.Init();
			menu.Init();
			joint.Init();
			text.textbase.SetActive(false);
		}
	}
}
