/*
 * Drives a full-screen NGUI sprite as a fade overlay for scene changes and as a backdrop for an
 * animated loading text. LoadLevel runs TransScene, which chains Darkly and Brightly. Darkly ramps
 * the overlay value from 0 to 1, unloads unused assets and loads the scene. Brightly stops the
 * loading display, ramps back to 0 and hides the overlay. LoadingStart and LoadingStop start and
 * stop the ILoading coroutine by name, and the static methods go through the singleton Instance.
 * The fade paths use ngui without a null check, while the loading sprite and labels are optional.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : Singleton<FadeManager>
{
    public Type type = Type.NGUI;

    public enum Type
    {
        NGUI,
        Texture_未実装 //未実装
    }

    [SerializeField]
    private UISprite ngui;

    public UISprite NGUISprite
    {
        get
        {
            return ngui;
        }
        set
        {
            this.ngui = value;
        }
    }

    [SerializeField]
    private UISprite nowloading;

    public UISprite NowLoading
    {
        get
        {
            return this.nowloading;
        }
        set
        {
            this.nowloading = value;
        }
    }

    [SerializeField]
    private UILabel nowloading_label;

    public UILabel NowLoadingLabel
    {
        get
        {
            return this.nowloading_label;
        }
        set
        {
            this.nowloading_label = value;
        }
    }

    [SerializeField]
    private UILabel nowloading_dot;

    public UILabel NowLoadingDot
    {
        get
        {
            return this.nowloading_dot;
        }
        set
        {
            this.nowloading_dot = value;
        }
    }

    public bool isFading { get; set; }

    private void Awake()
    {
        // Gives the overlay its own UIPanel at depth 50 when none exists; an existing panel keeps
        // its depth.
        if (this.gameObject.GetComponent<UIPanel>() == null)
        {
            var p = this.gameObject.AddComponent<UIPanel>();
            p.depth = 50;
        }
    }

    public static void SetActive(bool active, float alpha = 1f)
    {
        Instance._SetActive(active, alpha);
    }

    private void _SetActive(bool active, float alpha)
    {
        ngui.SetActive(active);
        ngui.SetColor(alpha);
    }

    public void LoadLevel(string scene, float intime, float outtime)
    {
        StartCoroutine(TransScene(scene, intime, outtime));
    }

    /// <summary>
    /// Fade-in runs after Darkly has called LoadLevel. This object is kept through the scene load,
    /// because Unity stops a destroyed object's coroutines.
    /// </summary>
    private IEnumerator TransScene(string scene, float intime, float outtime)
    {
        DontDestroyOnLoad(gameObject);
        yield return StartCoroutine(Darkly(scene, intime, null));
        yield return StartCoroutine(Brightly(outtime));
    }

    public IEnumerator Darkly(string scene, float interval, System.Action action = null)
    {
        ngui.SetActive(true);
        ngui.SetColor(0);

        // One frame passes with the overlay at 0 before the ramp starts. Example: an interval of
        // 0.5 at about 60 frames per second takes roughly 30 frames, while an interval of 0 gives
        // t of infinity on the first pass, which Lerp clamps to 1.
        yield return null;
        float time = 0;
        while (time <= interval)
        {
            time += Time.deltaTime;
            var alp = Mathf.Lerp(0f, 1f, time / interval);
            ngui.SetColor(alp);
            yield return null;
        }

        // The overlay is pinned at 1 and the coroutine waits until unused assets are unloaded, and
        // only then does the optional action run and the scene load get requested.
        ngui.SetColor(1f);
        yield return Resources.UnloadUnusedAssets();
        if (action != null)
            action();
        Application.LoadLevel(scene);
    }

    public static void LoadingStart()
    {
        Instance._LoadingStart();
    }

    public static void LoadingStop()
    {
        Instance._LoadingStop();
    }

    private void _LoadingStart()
    {
        // Started by name so that StopCoroutine with the same string in _LoadingStop can stop it;
        // Unity's string overload stops only coroutines that were started by name.
        StartCoroutine("ILoading");
    }

    private void _LoadingStop()
    {
        StopCoroutine("ILoading");
        if (nowloading != null)
            nowloading.SetActive(false);
        if (nowloading_label != null)
            nowloading_label.SetActive(false);
        // Clearing the dot text lets the next ILoading run start its animation again from no dots.
        if (nowloading_dot != null)
            nowloading_dot.text = string.Empty;
    }

    private IEnumerator ILoading()
    {
        ngui.SetActive(true);
        ngui.SetColor(1);

        if (nowloading != null)
            nowloading.SetActive(true);

        if (nowloading_label != null)
            nowloading_label.SetActive(true);

        // Every fifth frame adds a dot, and when the text reaches five characters it is cleared at
        // once. Starting empty, frames 5, 10, 15 and 20 add dots and frame 25 clears them, so one
        // to four dots show.
        int count = 1;

        // Runs until stopped by LoadingStop or by Brightly, which both go through _LoadingStop.
        while (true)
        {
            if (nowloading != null || nowloading_label != null)
            {
                if (nowloading_dot != null)
                {
                    if (count % 5 == 0)
                    {
                        nowloading_dot.text += ".";
                        if (nowloading_dot.text.Length >= 5)
                        {
                            nowloading_dot.text = string.Empty;
                        }
                    }
                }
            }

            count++;
            yield return null;
        }
    }

    public IEnumerator Brightly(float interval)
    {
        ngui.SetActive(true);
        ngui.SetColor(1f);
        yield return null;

        // The loading display is hidden after one frame at full cover, so the fade-out starts from
        // the plain overlay.
        _LoadingStop();
        float time = 0;
        while (time <= interval)
        {
            time += Time.deltaTime;
            var alp = Mathf.Lerp(1f, 0f, time / interval);
            ngui.SetColor(alp);
            yield return null;
        }
        // The overlay ends at exactly 0 and is deactivated so it no longer draws.
        ngui.SetColor(0f);
        ngui.SetActive(false);

        yield return null;
    }
}
