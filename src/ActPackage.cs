/*
 * Gates, loads and hides one promotional web page. EnableDisplay makes the decision.
 * LoadUniWebView builds one UniWebView on its first call and reloads that view on every later
 * call. Close only hides the view, so the next load reuses it.
 */
using UnityEngine;

/// <summary>
/// タイトルのアクト広告(他アプリの紹介ページ)。サーバ設定のactadRate(%)の確率で、
/// actadPackageのアプリが未インストールの時だけUniWebViewで表示する
/// </summary>
public class ActPackage : MonoBehaviour
{
	private UniWebView webview;

	/// <summary>今回表示するならtrue</summary>
	public bool EnableDisplay()
	{
		// The integer Random.Range excludes 100, so rolls run 0 to 99. A rate of 30 passes on 30
		// of them, a rate of 0 never passes and a rate of 100 always passes.
		if (Random.Range(0, 100) >= PlayerPrefs.GetInt("actadRate", 0)) return false;
		return !gameObject.AddComponent<InstallCheckPlugin>().isInstalled(PlayerPrefs.GetString("actadPackage", string.Empty));
	}

	/// <summary>紹介ページを読み込んで表示する</summary>
	public void LoadUniWebView()
	{
		if (webview == null)
		{
			webview = gameObject.AddComponent<UniWebView>();
			webview.url = Constans.baseurl + Constans.ActPackageURL + "?os=" + Constans.OS + "&aid=" + Constans.and_aid + "&package=" + PlayerPrefs.GetString("actadPackage", string.Empty);
		}
		webview.Load();
		webview.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
	}

	/// <summary>紹介ページを閉じる</summary>
	public void Close()
	{
		if (webview != null) webview.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
	}
}
