// Stand-in for the WebViewObject web-view plug-in: keeps its URL, margins and visibility; loading a page
// prints "webview: <url>", becoming visible prints "webview: <url> shown". No page is fetched or drawn.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	private Action<string> callFromJS;
	public string Url { get; private set; }
	public bool IsVisible { get; private set; }
	public int MarginLeft { get; private set; }
	public int MarginTop { get; private set; }
	public int MarginRight { get; private set; }
	public int MarginBottom { get; private set; }

	public void Init(Action<string> cb) { callFromJS = cb; }

	public void LoadURLWithData(string url)
	{
		Url = url;
		Console.WriteLine("webview: " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		MarginLeft = left; MarginTop = top; MarginRight = right; MarginBottom = bottom;
	}

	public void SetVisibility(bool v)
	{
		if (v && !IsVisible) Console.WriteLine("webview: " + Url + " shown");
		IsVisible = v;
	}
}
