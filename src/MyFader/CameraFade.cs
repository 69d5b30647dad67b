/*
 * A persistent singleton that covers the screen by animating a fade body's alpha, optionally
 * loading a scene or running a callback along the way. The Start overloads run a one-way fade; Out
 * waits for IsFadeLock to clear first. The Trans overloads run a round trip: fade in, show a
 * typed-out loading label, load the scene, hold, then fade out. The hold lasts until the lock
 * clears plus a wait, or until a supplied coroutine finishes. Every alpha change goes through
 * Alpha, which writes 1 - alpha to the fade image material's "_Range".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MyFader
{
/// <summary>
/// カメラのフェードイン、フェードアウト効果をもたらす
/// </summary>
public class CameraFade : Singleton<CameraFade>
{
	/// <summary>
	/// In animates alpha from 0 to 1 and Out animates it from 1 to 0.
	/// </summary>
	public enum Mode
	{
		In,
		Out,
	}

    // loading text show
    public enum LoadingTextShow
    {
        /// <summary>
        /// Awake copies the Inspector choice into the static IsLoadingTextShow.
        /// </summary>
        OFF = 0,
        ON,
    }

	/// <summary>
	/// フェード中かどうか
	/// </summary>
	public static bool IsActive { get; private set; }

    // loading text show
    [SerializeField] LoadingTextShow isloadtext_show = LoadingTextShow.ON;
    //  loading text show
    public static bool IsLoadingTextShow { get; set; }

    // pool fade lock
    public static bool IsFadeLock { get; set; }

    // Now Loading ...
    [SerializeField] string loading_text = "Now Loading";

    // loading text throb interval
    [SerializeField, MyRange(0.0f, 10.0f)] float trans_interval = 1.0f;

	/// <summary>
	/// フェード用のカメラ
	/// </summary>
	[SerializeField] GameObject body;

    /// <summary>
    /// 「Now Loading ...」
    /// </summary>
    [SerializeField] Text loading_label;

    /// <summary>
    /// Its material receives "_Range". If unset, Awake takes the first Image under body, including
    /// inactive children.
    /// </summary>
    [SerializeField] Image fadeimage;

    /// <summary>
    /// Loading Objectの表示可非の取得と設定（自身のみ）
    /// </summary>
    protected bool IsLoadingTextActive
    {
        // Reads as false when no label is assigned.
        get
        {
            bool isactive = false;
            if (loading_label != null)
            {
                // Loadingテキストの表示の有無を解析
                isactive = loading_label.gameObject.activeSelf;
            }

            // Loadingテキストの表示の有無を返す
            return isactive;
        }

        private set
        {
            if (loading_label != null)
            {
                // Loadingテキストの表示の有無を設定
                loading_label.gameObject.SetActive(value);
            }
        }
    }

    /// <summary>
    /// 本体の表示可非の取得と設定（自身のみ）
    /// </summary>
    protected bool IsBodyActive
    {
        // A missing body reads as inactive, and writes to it are ignored.
        get { return (body != null) ? body.activeSelf : false; }
        set { if (body != null) body.SetActive(value); }
    }


    /// <summary>
    /// フェード用マテリアル
    /// </summary>
    public List<Material> fade_materials = new List<Material>();


    // Alpha Value
    [SerializeField, Range(0.0f, 1.0f)] float trans_slider = 0.0f;

	/// <summary>
	/// フェードの透明度
	/// </summary>
	float sprite_alpha = 0;

    /// <summary>
    /// 透明度の取得と設定（限定周りのみ）
    /// </summary>
    protected float Alpha
    {
        get { return sprite_alpha; }
        set
        {
            // 変更値を保持していく
            sprite_alpha = value;

            // 切り抜き処理
            UpdateMaskCutout(sprite_alpha);
        }
    }

    // 切り抜き更新用制御
    bool ismaskupdate = false;

	/// <summary>
	/// 起動直後の処理
	/// </summary>
	void Awake()
	{
		// カメラフェードとして存在するインスタンスチェック
		if (CheckInstance())
		{
			// 要素設定
			gameObject.name = "CameraFade";
			// 命名し、オブジェクトを削除しない為の処理を記述
			DontDestroyOnLoad(gameObject);
		}

		// フェード用の本体は非表示に！
		if (IsBodyActive)
		{
			// Hiding also sets alpha to 0, so "_Range" starts at 1, and it clears the label text.
			_SetCameraActive(false);
		}

        // Imageコンポネント(MaskのPrefab)が代入されていなかった場合は自動取得する
        if (fadeimage == null)
        {
            // This path needs body to be assigned whenever fadeimage is left empty.
            fadeimage = body.GetComponentInChildren<Image>(true);
        }

        // loading text show
        IsLoadingTextShow = (isloadtext_show == LoadingTextShow.ON) ? true : false;
    }

	/// <summary>
	/// フェード設定用メソッド（処理開始）
	/// </summary>
	public static Coroutine Start(Mode mode, float interval)
	{
		// Returns the Coroutine so callers can yield until the fade, callback and scene request
		// are done.
		return Instance._Fade(mode, interval, null, null);
	}

    /// <summary>
    /// フェード設定用メソッド（処理開始, 次シーン名の指定）
    /// </summary>
    public static Coroutine Start(Mode mode, float interval, string scenename)
    {
        return Instance._Fade(mode, interval, scenename, null);
    }

	/// <summary>
	/// フェード設定用メソッド（処理開始、次シーン名の指定、終了時処理の指定）
	/// </summary>
	public static Coroutine Start(Mode mode, float interval, string scenename, System.Action action)
	{
		return Instance._Fade(mode, interval, scenename, action);
	}

    public static Coroutine Trans(float interval)
    {
        // A wait of -1 means "use trans_interval" for the hold after the lock clears.
        return Instance._Trans(interval, null, -1.0f, null);
    }

    public static Coroutine Trans(float interval, string scenename)
    {
        return Instance._Trans(interval, scenename, -1.0f, null);
    }

    public static Coroutine Trans(float interval, string scenename, System.Collections.IEnumerator ienumerator)
    {
        return Instance._Trans(interval, scenename, ienumerator);
    }

    public static Coroutine Trans(float interval, System.Collections.IEnumerator ienumerator)
    {
        // An empty scene name skips the scene load, the same as null.
        return Instance._Trans(interval, string.Empty, ienumerator);
    }

    public static Coroutine Trans(float interval, float wait)
    {
        return Instance._Trans(interval, null, wait, null);
    }

    public static Coroutine Trans(float interval, System.Action action)
    {
        return Instance._Trans(interval, null, -1.0f, action);
    }

    public static Coroutine Trans(float interval, System.Action action, float wait)
    {
        return Instance._Trans(interval, null, wait, action);
    }

    public static Coroutine Trans(float interval, float wait, System.Action action)
    {
        return Instance._Trans(interval, null, wait, action);
    }

    public static Coroutine Trans(float interval, string scenename, float wait)
    {
        return Instance._Trans(interval, scenename, wait, null);
    }

    public static Coroutine Trans(float interval, string scenename, float wait, System.Action action)
    {
        return Instance._Trans(interval, scenename, wait, action);
    }

    private Coroutine _Fade(Mode mode, float interval, string scenename, System.Action action)
    {
        return StartCoroutine(IFade(mode, interval, scenename, action));
    }

    private Coroutine _Trans(float interval, string scenename, float wait, System.Action action)
    {
        return StartCoroutine(IFade(interval, scenename, wait, action));
    }

    private Coroutine _Trans(float interval, string scenename, System.Collections.IEnumerator ienumerator)
    {
        return StartCoroutine(IFade(interval, scenename, ienumerator));
    }

    /// <summary>
    /// カメラの有効化と設定
    /// </summary>
    public static void SetCameraActive(bool isactive)
	{
		Instance._SetCameraActive(isactive);
	}

	/// <summary>
	/// カメラの有効化と設定
	/// </summary>
	void _SetCameraActive(bool isactive)
	{
		IsActive = isactive;
		IsBodyActive = isactive;

        // Runs every time the camera is toggled, so loading_label must be assigned.
        loading_label.text = string.Empty;

        Alpha = isactive ? 1.0f : 0.0f;
    }

	/// <summary>
	/// フェード設定用コルーチン
	/// </summary>
	IEnumerator IFade(Mode mode, float interval, string scenename, System.Action action)
	{
		IsActive = true;
		IsBodyActive = true;

		var starttime = Time.timeSinceLevelLoad;
		// diff starts at 0, so the loop below runs at least once even for a zero interval.
		var diff = Time.timeSinceLevelLoad - starttime;

		// 透明度起点と透明度終点設定
		var min = (mode == Mode.In) ? 0.0f : 1.0f;
		var max = (mode == Mode.In) ? 1.0f : 0.0f;

		// The start value is applied at once, so Out snaps to alpha 1 before waiting for the lock.
		Alpha = min;

		// フェードアウトの場合はロックが解除されるまで待機
		if (mode == Mode.Out)
		{
			//イベント待ちのためのロック処理
			yield return new WaitWhile(() => IsFadeLock);
			// The clock restarts after the lock clears, so time spent locked does not eat into the
			// interval.
			starttime = Time.timeSinceLevelLoad;
		}

		// interval時間になるまで透明度指定のLerpを実行
		while (diff <= interval)
		{
			// min is replaced by the last alpha each frame, so the curve eases rather than staying
			// linear. With interval 1, frames at 0.25 and 0.5 s give 0.25, then Lerp(0.25, 1, 0.5)
			// = 0.625.
			diff = Time.timeSinceLevelLoad - starttime;

			// 透明度設定
			Alpha = Mathf.Lerp(min, max, diff / interval);

			// 透明度更新
			min = Alpha;
            loading_label.color = new Color(loading_label.color.r, loading_label.color.g, loading_label.color.b, Alpha);

            // Once diff passes interval, Lerp clamps t to 1, so alpha lands exactly on max before
            // the loop exits.
            yield return null;
		}

		// 終了時処理が設定されていたら実行する
		if (action != null) action.Invoke();
		// 次シーン起動
		if (!string.IsNullOrEmpty(scenename)) SceneManager.LoadScene(scenename);

		// フェード効果の停止
		IsActive = false;
		// The body is hidden right after the scene load is requested, without waiting for it.
		IsBodyActive = false;
	}

	/// <summary>
	/// フェード設定用コルーチン
	/// </summary>
	IEnumerator IFade(float interval, string scenename, float wait, System.Action action)
	{
		IsActive = true;
		IsBodyActive = true;

		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;

        // A linear fade from 0 to 1 over interval, with no lock wait before it.
        Alpha = 0.0f;

        // mode == Mode.In 用の実装
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            // 透明度設定
            Alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);

            yield return null;
        }

        if (IsLoadingTextShow)
        {
            IsLoadingTextActive = true;
            StartCoroutine(ILoadingText());
        }


        // 終了時処理が設定されていたら実行する
        if (action != null) action.Invoke();

        // Keeps "_Range" pinned at 0 every frame while the scene loads. It stops once ismaskupdate
        // is cleared before the fade out.
        StartCoroutine(IUpdateMaskCutout(1.0f));

        // 次シーン起動
        if (!string.IsNullOrEmpty(scenename)) SceneManager.LoadScene(scenename);

        // ロックが解除されるまで待機
        yield return new WaitWhile(() => IsFadeLock);

        // マスク表示後、特定時間経過してからフェードアウトを開始する
        IsFadeLock = false;

        // For example, Trans(0.5f) holds for trans_interval (1 s by default), while Trans(0.5f,
        // 2f) holds for 2 s.
        float waitinterval = (wait >= 0.0f) ? wait : trans_interval;

        yield return new WaitForSeconds(waitinterval);

        if (IsLoadingTextShow)
        {
            IsLoadingTextActive = false;
        }

        //ロードシーンは終了させるため、マスクと透明度を戻しておく
        ismaskupdate = false;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;

        //mode == Mode.Out 用の実装
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            // 透明度設定
            Alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);

            yield return null;
        }

        // loading text show
        if (!IsLoadingTextShow)
        {
            // Switching the loading text off lasts for only one transition, because it is turned
            // back on here.
            IsLoadingTextShow = true;
        }

        // フェード効果の停止
        IsActive = false;
        IsBodyActive = false;
    }

    // ローディング表示だった場合用
    IEnumerator IFade(float interval, string scenename, IEnumerator ienumerator)
    {
        // Same round trip as above, but it holds until the supplied enumerator finishes instead of
        // waiting on the lock and a timer.
        IsActive = true;
        IsBodyActive = true;

        var starttime = Time.timeSinceLevelLoad;
        var diff = Time.timeSinceLevelLoad - starttime;

        Alpha = 0.0f;
        // mode == Mode.In 用の実装
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            // 透明度設定
            Alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);

            yield return null;
        }

        if (IsLoadingTextShow)
        {
            IsLoadingTextActive = true;
            StartCoroutine(ILoadingText());
        }

        StartCoroutine(IUpdateMaskCutout(1.0f));

        // 次シーン起動
        if (!string.IsNullOrEmpty(scenename)) SceneManager.LoadScene(scenename);

        // 指定された処理が終わるまで待機する
        if (ienumerator != null) yield return StartCoroutine(ienumerator);

        if (IsLoadingTextShow)
        {
            IsLoadingTextActive = false;
        }


        // Clearing the flag stops IUpdateMaskCutout, so it no longer overwrites the "_Range" that
        // Alpha writes during the fade out.
        ismaskupdate = false;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;


        // mode == Mode.Out 用の実装
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            // 透明度設定
            Alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);

            yield return null;
        }

        if (!IsLoadingTextShow)
        {
            IsLoadingTextShow = true;
        }

        IsActive = false;
        IsBodyActive = false;
    }

    IEnumerator ILoadingText()
    {
        // Runs until the label is deactivated. Each pass types loading_text one character per 0.01
        // s, then pauses for trans_interval × 0.1–0.5, which is 0.1–0.5 s at the default of 1.
        while (IsLoadingTextActive)
        {
            loading_label.text = string.Empty;
            for (int i = 0; i < loading_text.Length; i++)
            {
                string moji = PublicMethod.StringBuild(loading_label.text, loading_text[i].ToString());

                loading_label.text = moji;

                yield return new WaitForSeconds(0.01f);
            }

            yield return new WaitForSeconds(trans_interval * UnityEngine.Random.Range(0.1f, 0.5f));
        }
    }

    void UpdateMaskCutout(float range)
    {
        if (fadeimage == null) return;
        //孔の大きさを更新
        if (fadeimage.material != null)
        {
            // The value is inverted: alpha 1 writes 0 and alpha 0 writes 1.
            fadeimage.material.SetFloat("_Range", 1f - range);
        }
    }

    IEnumerator IUpdateMaskCutout(float range)
    {
        // Rewrites the same range every frame while the flag stays set. The loop ends on the first
        // frame after someone clears it.
        if (!ismaskupdate) ismaskupdate = true;

        while (ismaskupdate)
        {
            UpdateMaskCutout(range);
            yield return null;
        }
    }

    private void Start()
    {
    }
}
}
