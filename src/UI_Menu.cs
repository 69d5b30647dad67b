/*
 * Runs the menu's hint flow. After a delay, it loads the stage's hint label text and stage-number
 * sprites and prepares the hint web view. Opening the hint panel hides the AdManager rectangle ad,
 * and closing the panel or the answer shows that ad again. Showing the answer registers Unity Ads
 * and maio completion callbacks that open the web view, then starts a Unity Ads video.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EscapeSystem;

public class UI_Menu : MonoBehaviour 
{
    public GameObject obj;
    public GameObject close;

    public UISprite stage10;
    public UISprite stage1;

    public HintWebView hintwebview;

    public GameObject hintclose;

    public HintTextDL text_dl;

    public UILabel hint_label;
    public GameObject hint;
    public GameObject ansbefore;
    public GameObject ansafter;

    public void Init()
    {
        StartCoroutine(IInit());
    }

    //Stateが切り替わると上手くいかないので少しwaitする
    IEnumerator IInit()
    {
        yield return new WaitForSeconds(1);

        //ヒント広告文言取得
        yield return text_dl.Init(GameManager.stage_num, new string[] {"hint"});
        // This line must follow the yield on text_dl.Init, so that GetData reads data that has
        // already finished loading.
        hint_label.text = text_dl.GetData("hint");

        //ヒント画像
        var Num10 = (GameManager.stage_num / 10) % 10;
        var Num01 = (GameManager.stage_num / 1) % 10;
        // The same digit split as the joint screen uses: stage 5 yields menu_no_00 and menu_no_05.
        stage10.spriteName = "menu_no_0" + Num10;
        stage1.spriteName = "menu_no_0" + Num01;
        hintwebview.Init(GameManager.stage_num);
    }

    public void MenuChange(bool enable)
    {
        obj.SetActive(enable);
    }

    public void OnHint()
    {
        if(Singleton<AdManager>.Instance)
        {
            Singleton<AdManager>.Instance.RectangleHide(string.Empty);
        }
        hint.SetActive(true);
    }

    public void OnHintClose()
    {
        hint.SetActive(false);

        if (Singleton<AdManager>.Instance)
        {
            Singleton<AdManager>.Instance.RectangleShow("レクタングル");
        }
    }

    public void OnAnswerShow()
    {

        //実装してない広告が表示されるかもしれないので
        //無理やり実装(このやり方は美しくない)
        hint.SetActive(false);
        ansbefore.SetActive(false);
        ansafter.SetActive(true);

        //unity
        Singleton<AdInterstitial>.Instance.SetUnityAdsEventFinished(() =>
        {
                MovieFinish();
        });

        // maio
        Singleton<AdInterstitial>.Instance.OnMaioReward = () =>
        {
                MovieFinish();
        };

        // Both completion callbacks are registered before the video starts, so a finish from
        // either network opens the answer web view.
        Singleton<AdInterstitial>.Instance.UnityAdsShow();

        //マジック広告は戻ってきたときに呼ばれないので排除する
        AdInterstitial.IsExclusion = true;
    }

    /// <summary>
    /// Opens the answer web view directly, without playing any ad.
    /// </summary>
    public void OnAnswerAfterShow()
    {
        hint.SetActive(false);

        hintwebview.Show();
    }

    void MovieFinish()
    {
        hintwebview.Show();
    }

    public void OnAnswerHide()
    {
        hintwebview.Hide();

        if (Singleton<AdManager>.Instance)
        {
            Singleton<AdManager>.Instance.RectangleShow("レクタングル");
        }
    }
}
