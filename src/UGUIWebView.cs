/*
 * Overlays a UniWebView on the screen area of a uGUI RectTransform. Awake forces a canvas update
 * so the layout is current and finds the parent canvas. Init then adds and hooks the web view
 * once, sets its URL and computes edge insets from the rect. Load, Reload, Show and Hide forward
 * to that view, and load results go to OnLoadCompleted.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIWebView : MonoBehaviour 
{
	RectTransform recttrans;

	Canvas canvas;

	public enum URLType
	{
		WEB = 0,
		LOCAL = 1,
	}

	public delegate void LoadCompleted(bool issuccess,string errmsg);
	public LoadCompleted OnLoadCompleted;

	UniWebView webview;

	[SerializeField]
	private bool autoshow;

	[SerializeField]
	private string url;

	UniWebViewEdgeInsets insets;

	private void Awake()
	{
		Canvas.ForceUpdateCanvases();
		canvas = gameObject.GetComponentInParent<Canvas>();
		recttrans = gameObject.GetComponent<RectTransform>();
		Init();
	}

	private void OnDestroy()
	{
		webview.Hide(false,UniWebViewTransitionEdge.None,0.4f,null);
	}


	private void Init()
	{
		if(webview == null)
		{
			webview = gameObject.AddComponent<UniWebView>();
			webview.OnReceivedMessage += OnReceivedMessage;
			webview.OnLoadComplete += OnLoadComplete;
			webview.OnWebViewShouldClose += OnWebViewShouldClose;
			webview.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;

			webview.autoShowWhenLoadComplete = autoshow;
			webview.bouncesEnable = true;
			webview.url = url;
		}
		SetUniWebViewMargin();
	}

	public void SetUniWebViewMargin()
	{
		Vector2  pos = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera,recttrans.position);
		// sizeDelta times the canvas scale, halved, gives the half size in pixels, with position
		// taken as the rect's center. A 400-wide rect at scale 1.5, centered at x 540 on a
		// 1080-wide screen, gives left 240 and right 240.
		var width =  recttrans.sizeDelta.x * canvas.scaleFactor / 2;
		var height = recttrans.sizeDelta.y * canvas.scaleFactor / 2;

		var left = (int)(pos.x - width);
		// Screen y grows upward, so top holds the gap from the screen's bottom edge and bottom
		// holds the gap from its top edge.
		var top = (int)(pos.y - height);
		var right = Screen.width - (int)(pos.x + width);
		var bottom = Screen.height - (int)(pos.y + height);

		if(webview != null)
		{
			insets = new UniWebViewEdgeInsets(bottom, left, top, right);
			webview.insets = insets;
		}
	}
	
	public void Load()
	{
		if(webview == null)
		{
			return;
		}
		webview.Load();
	}

	public void Reload()
	{
		Reload(url);
	}

	public void Reload(string reloadurl)
	{
		if(webview == null)
		{
			return;
		}
		webview.url = reloadurl;
		// The cache is cleared first so that the reload fetches fresh content.
		webview.CleanCache();
		webview.Reload();
	}

	public void Show()
	{
		webview.Show(false,UniWebViewTransitionEdge.None,0.4f,null);
	}

	public void Hide()
	{
		webview.Hide(false,UniWebViewTransitionEdge.None,0.4f,null);
	}

	private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{                
		if(OnLoadCompleted != null)
		{
			OnLoadCompleted.Invoke(success,errorMessage);
		}
	}

	/* WebView遷移処理 */
	private bool OnWebViewShouldClose(UniWebView webView) 
	{ 
		// Only this component's own view is allowed to close.
		if (webView == this.webview) 
		{ 
			return true;
		}
		return false;
	}

	private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) 
	{        
		Debug.Log(message.rawMessage);
	}

	private void OnEvalJavaScriptFinished(UniWebView webView, string result) 
	{
		Debug.Log("js result: " + result);
	}


	private UniWebViewEdgeInsets OnInsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) 
	{
		return insets;
	}

}
