/*
 * Shows a stage hint page in the WebViewObject on the same GameObject, together with a frame
 * image. Awake initializes the web view and hides the frame, then Init or Reload builds the hint
 * URL from a stage id and loads it. Show and Hide toggle both through IsVisibility and swap the
 * rectangle ad. Show runs its optional coroutine after becoming visible, while Hide runs its
 * coroutine before becoming hidden.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// - ヒントのWebView.
/// </summary>
[RequireComponent(typeof(WebViewObject))]
public class HintWebView : MonoBehaviour {
	#region Variable
	// WebViewObject
	private WebViewObject	webviewobj;

	// URL
	public string			__url;

	/// <summary>
	/// - インスペクター操作可能コンポーネント.
	/// </summary>
	[SerializeField]
	private GameObject		frame;

	// 初期化
	private bool			isinit				= false;

	[SerializeField]
	private bool			isanswer			= true;

	// Y座標
	private int				top;

	// 表示デリゲート
	public Func<IEnumerator>	show_delegate	= null;

	// 非表示デリゲート
	public Func<IEnumerator>	hide_delegate	= null;

	// 表示されているか？
	public static bool		IsView			{ get; private set; }
	#endregion

	/// <summary>
	/// - 起動時処理.
	/// </summary>
	private void Awake() {

		// WebViewObjectを取得する
		this.webviewobj = this.gameObject.GetComponent<WebViewObject>();

		if (this.webviewobj != null) {
			// Messages sent from the page's JavaScript are only logged.
			this.webviewobj.Init (
				(msg) => {
					Debug.Log(string.Format("CallFromJS[{0}]", msg));
				}
			);
		}

		// 非表示にしておく
		if (this.frame != null) {
			this.frame.SetActive(false);
		}
	}

	/// <summary>
	/// - 開始時処理.
	/// </summary>
	private void Start() {
		// UICameraを取得する
		Camera cmr = GameObject.FindWithTag("UICamera").GetComponent<Camera>();

		// Y座標を求める
		Vector3 screenpos = cmr.WorldToScreenPoint(this.transform.position);
		// Screen y counts up from the bottom, so this is the distance from the top edge; for
		// example, a height of 1920 and a y of 1500.2 give 420.
		this.top = Mathf.CeilToInt(Screen.height - screenpos.y);
	}

	/// <summary>
	/// - HintのURLを設定する.
	/// </summary>
	public void Init(int id) {
		if (this.webviewobj != null) {
			// 初期化前か？
			if (!this.isinit) {
				// isinit is set only after the load call returns, so if building the URL or
				// loading throws, a later Init tries again.
				try	{
					var urlstr = PublicMethod.StringBuild(new object[] {ServerExamination.BaseURL, "hint.php", "?os=", "android", "&stage=", id});
					this.__url = urlstr;
					this.webviewobj.LoadURLWithData(urlstr);
					Debug.Log(urlstr);
					try {
						this.isinit = true;
						// This leaves a top margin of 100, and any error from this call is
						// ignored.
						this.webviewobj.SetMargins(0, 100, 0, 0);
					} catch (Exception) {
					}
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
		}
	}

	/// <summary>
	/// - HintのURLを設定する.
	/// </summary>
	public void Reload(int id) {
		// Unlike Init, this loads the page again on every call.
		if (this.webviewobj != null) {
			try	{
				var urlstr = PublicMethod.StringBuild(new object[] {ServerExamination.BaseURL, "hint.php", "?os=", "android", "&stage=", id});
				this.__url = urlstr;
				this.webviewobj.LoadURLWithData(urlstr);
				Debug.Log(urlstr);
				try {
					this.webviewobj.SetMargins(0, 100, 0, 0);
				} catch (Exception) {
				}
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}
	}

	/// <summary>
	/// - 表示設定.
	/// </summary>
	public bool IsVisibility {
		get {
			return HintWebView.IsView;
		}
		set {
			// IsView is static, so it reflects the value last set by any instance.
			HintWebView.IsView = value;
			// 表示か？
			if (this.webviewobj != null) {
				this.webviewobj.SetVisibility(value);
			} else {
				// Without a web view the hint counts as hidden, and the frame follows that value.
				HintWebView.IsView = false;
			}

			// イメージも表示する
			if (frame != null) {
				this.frame.SetActive(HintWebView.IsView);
			}
		}
	}

	/// <summary>
	/// - ヒント表示処理.
	/// </summary>
	public void Show() {
		this.IsVisibility = true;

		// レクタングル非表示
		Singleton<AdManager>.Instance.RectangleHide("レクタングル");

		// デリゲートがあれば
		if (this.show_delegate != null) {
			StartCoroutine(this.IShowEventStart());
		}
	}

	/// <summary>
	/// - ヒント表示処理.
	/// </summary>
	private IEnumerator IShowEventStart() {
		
		// 表示デリゲート
		yield return StartCoroutine(this.show_delegate());
	}

	/// <summary>
	/// - ヒント非表示処理.
	/// </summary>
	public void Hide() {

		// レクタングル表示
		Singleton<AdManager>.Instance.RectangleShow("レクタングル");
		
		StartCoroutine(this.IHideEventStart());
	}

	/// <summary>
	/// - ヒント非表示処理.
	/// </summary>
	private IEnumerator IHideEventStart() {

		// デリゲートがあれば
		if (this.hide_delegate != null) {

			// 非表示デリゲート
			yield return StartCoroutine(this.hide_delegate());
		}

		// 非表示
		this.IsVisibility = false;
	}
}
