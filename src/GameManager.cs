/*
 * Runs a scene's startup, input handling and shared state, with EventManager carrying out the
 * actions. Awake takes the stage number from the scene name and, in stage scenes, initialises UI,
 * screens, close-up, items and events, warps to screen 0 and blocks input. Start then loads XML
 * data, initialises ads, fades in and only after that unblocks input. Each frame a left click is
 * raycast against 3D colliders and, through the UI camera, against 2D colliders, and each hit goes
 * to Gimmic. Gimmic, StageUpdate, LocationEvent and the button actions are virtual, and the base
 * versions do little.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime;

public partial class GameManager : MonoBehaviour
{
	//各外部オブジェクトの参照
	//
	public GameObject main_camera;
	public GameObject ui_camera;

	public EventManager events;
	public UIManager ui;
	public ScreenManager screen;
	public UpscreenManager up_screen;
	public ItemManager item;
	
	public SimpleSaveSystem save;

	//内部クラスの参照
	//
	public Common commons;

	//プロパティ
	//
	public static int stage_num{ get; private set; }
	public int clear_flg		{ get; set; }
	/// <summary>
	/// Created only in stage scenes; elsewhere it stays null.
	/// </summary>
	public List<UpscreenText> up_text	{ get; set; }
	public int text_pointer				{ get; set; }

	//内部クラス
	//
	[System.Serializable]
	public class UpscreenText
	{
		public string up_name;
		public TextEvent text_event;
		/// <summary>
		/// -1 means the close-up has no dialogue to restore.
		/// </summary>
		public int text_num;
	}

	//初期処理・終了処理
	//
	protected virtual void Awake()
	{
		//ステージ番号の初期化
		//
		if(SceneManager.GetActiveScene().name.Contains("Stage"))
		{
			up_text = new List<UpscreenText>();
			// A stage scene's name must be Stage followed by digits, e.g. Stage07 gives 7.
			stage_num = int.Parse(SceneManager.GetActiveScene().name.Substring(5));
		}
		else
		{
			stage_num = -1;
		}

		// 日付と時間の更新
		DateTime now_date = DateTime.Now;
		// Numbers are written without padding, e.g. month 5 and day 3 give 53.
		string last_date_str = string.Format("{0}{1}{2}", string.Empty, now_date.Month, now_date.Day);
		string last_time_str = string.Format("{0}{1}{2}{3}", string.Empty, now_date.Hour, now_date.Minute, now_date.Second);
		PlayerPrefs.SetString("LastDate", last_date_str);
		PlayerPrefs.SetString("LastTime", last_time_str);

		if(stage_num != -1)
		{
			//各クラスの初期化
			ui.InitUI();
			screen.InitScreen();
			up_screen.InitUpscreen();
			item.InitItem();
			events.InitEvent();

			//ロケーション初期化
			StartLocationSet(stage_num);
		
			//タッチブロック
			events.ScreenActive(false);
		}
		else
		{
			// Select and the endings fade and move scenes through EventManager too, so its references are set there as well.
			events.InitEvent();
		}
	}
	private void OnDestroy()
	{
		Session.AllDelete();
		// Collecting first lets UnloadUnusedAssets also free assets whose last references were
		// just released.
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	private void OnApplicationPause(bool Pause)
	{
		// Stage 0 is excluded. stage_num is -1 outside stages, so those scenes also show the
		// interstitial on resume.
		if(AdInterstitial.IsAd == true)
		{
			if(Pause == false)
			{
				// 広告初期化
				if(stage_num != 0)
				{
					// 起動時の広告は除外
					Singleton<AdInterstitial>.Instance.FullScreenAdShow();
					if(SingletonMonoBehaviour<AudioController>.Instance != null)
					{
						AudioController.UnpauseAll(0.0f);
					}
				}
			}
			else
			{
				if(SingletonMonoBehaviour<AudioController>.Instance != null)
				{
					AudioController.PauseAll(0.0f);
				}
			}
		}
	}

	//
	protected virtual IEnumerator Start()
	{
		//XMLロード
		yield return LoadXmlUtility.ILoad();
		yield return null;

		//各種初期化
		if(Singleton<AdInterstitial>.Instance != null)
		{
			Singleton<AdInterstitial>.Instance.Init();
		}
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.Init();
		}

		yield return new WaitForSeconds(1f);
		//イベントのカメラフェードイン
		yield return StartCoroutine(events.MainFadeIn(1.5f));
		yield return new WaitForSeconds(0.5f);
		Singleton<AdManager>.Instance.BannerShow("上段バナー");
		Singleton<AdManager>.Instance.BannerShow("下段バナー");

		if(stage_num != -1)
		{
			//タッチブロックOFF
			events.ScreenActive(true);
		}
	}
	private void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
		
			// The 3D and 2D tests are independent, so one click can call Gimmic twice, once per
			// hit.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			//3Dメインカメラから
			if(Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				Debug.Log(hit.transform.name);
				Gimmic(hit.transform);
			}

			//2DUIから
			Camera cameraUI = ui_camera.GetComponent<Camera>();//スクリーン座標が知りたいカメラ
			Vector3 uiMousePos = cameraUI.ScreenToWorldPoint(Input.mousePosition); //スクリーン座標をワールド座標に
			Collider2D hitUI = Physics2D.OverlapPoint(uiMousePos);
			if(hitUI)
			{
				Gimmic(null, hitUI.transform);
			}
		}

		StageUpdate();
	}

	//内部アップデートメソッド
	protected virtual void StageUpdate(){}
	//内部ギミックメソッド
	protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		//渡されたオブジェクトの名前を取得
		string obj3d_name = string.Empty;
		string obj2d_name = string.Empty;

		//オブジェクトがそれぞれnullじゃなければ
		if(obj3d != null)
		{
			obj3d_name = obj3d.name;
		}
		if(obj2d != null)
		{
			obj2d_name = obj2d.name;
		}
	}

	//ロケーションセットアップメソッド
	private void StartLocationSet(int screen_num)
	{
		//常に00に移動してから処理していく
		events.LocationWarp("Screen_00");
		// LocationWarp does not raise LocationEvent itself, so screen 0's event is raised here.
		LocationEvent(0);
	}
	//仮想ロケーションメソッド
	public virtual void LocationEvent(int screen_num)
	{
	}

	//ギミック処理(directでの使用が不可能だった為)

	public virtual void TapBtnAction(string text_gimmic = "")
	{
		// クリアステージ
		if(clear_flg == 1)
		{
			// ui_clearの表示
			StartCoroutine(events.PreStageClear());
			clear_flg++;
		}
		else if(clear_flg == 2)
		{
			// 説明書きを消す
			ui.tool.action.obj.SetActive(false);
		}
	}
	public virtual void BackBtnAction(){}
}
