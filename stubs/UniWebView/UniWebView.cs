// Stand-in for the UniWebView plug-in: keeps its URL, insets and visibility; Load/Reload print
// "webview: <url>" and report OnLoadComplete(success) at once; becoming visible prints "webview: <url> shown".
// No page is fetched or drawn.
using System;
using UnityEngine;

#pragma warning disable 67
public enum UniWebViewTransitionEdge { None }

public enum UniWebViewOrientation { Portrait, Landscape }

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;
	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
	{
		top = aTop; left = aLeft; bottom = aBottom; right = aRight;
	}
}

public class UniWebViewMessage
{
	public string rawMessage { get; private set; }
	public UniWebViewMessage(string raw) { rawMessage = raw; }
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;

	public string url;
	public bool autoShowWhenLoadComplete;
	public bool bouncesEnable;
	public UniWebViewEdgeInsets insets;
	public bool IsVisible { get; private set; }

	public void Load()
	{
		Console.WriteLine("webview: " + url);
		if (OnLoadComplete != null) OnLoadComplete(this, true, null);
		if (autoShowWhenLoadComplete) Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
	}

	public void Reload() { Load(); }

	public void CleanCache() { }

	/// <summary>
	/// Ignores fade, direction and duration, and runs finishAction before returning, while the real
	/// plug-in animates the view and calls finishAction when the transition ends.
	/// </summary>
	public void Show(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction)
	{
		if (!IsVisible) Console.WriteLine("webview: " + url + " shown");
		IsVisible = true;
		if (finishAction != null) finishAction();
	}

	/// <summary>
	/// Likewise hides at once with no transition.
	/// </summary>
	public void Hide(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction)
	{
		IsVisible = false;
		if (finishAction != null) finishAction();
	}
}
