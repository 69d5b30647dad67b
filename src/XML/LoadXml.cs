using UnityEngine;
using System;
// XMLリーダー
using XML;
using XML.Extensions;

namespace XML
{
public class LoadXml : MonoBehaviour
{
    // 更新判定に使う時間(分). 現在時刻にこの値を足した時刻が前回更新時刻より前なら更新しない
    public int updateRag = -1;

    void Awake()
    {

    }

    private bool LoadingXml()
    {
        //現在時刻の取得
        System.DateTime now = System.DateTime.Now;

        //更新チェック時間取得
        System.DateTime getTime = System.DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime", "01/01/2000 00:00:00"), System.Globalization.CultureInfo.InvariantCulture);
        //経過時間取得
        int compare = System.DateTime.Compare(System.DateTime.Now.AddMinutes(updateRag), getTime);

        if (compare < 0)
        {
            XMLDebug.Log("LoadXml:dont update");
            return false;
        }
        else
        {
            XMLDebug.Log("LoadXml:start update");

            //更新チェック時間を書き換える
            PlayerPrefs.SetString("getSettingXmlTime", now.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        LoadXmlUtility.OnSetAppliSettings     += SetAppliSettings;
        LoadXmlUtility.OnSetGameSettings      += SetGameSettings;
        LoadXmlUtility.OnLoadFaild            += LoadFaild;
        LoadXmlUtility.OnSetAppliSettingsFaild += SetAppliSettingsFaild;
        LoadXmlUtility.OnSetGameSettingsFaild  += SetGameSettingsFaild;

        return true;
    }

    public Coroutine Load()
    {
        if (LoadingXml())
        {
            return StartCoroutine(LoadXmlUtility.ILoad());
        }
        return null;
    }

    /// <summary>
    /// アプリセッティング用
    /// ロードした値を保存
    /// </summary>
    /// <param name="doc"></param>
    private void SetAppliSettings(System.Xml.XmlDocument doc)
    {
        //アドイネーブル
        string adenable = XMLExtension.StringParse(doc, "settings/adenable");
        PlayerPrefs.SetString("adenable", adenable);

        string top_bannermode = XMLExtension.StringParse(doc, "settings/top_bannermode");
        PlayerPrefs.SetString("top_bannermode", top_bannermode);

        string bottom_bannermode = XMLExtension.StringParse(doc, "settings/bottom_bannermode");
        PlayerPrefs.SetString("bottom_bannermode", bottom_bannermode);

        string rectanglemode = XMLExtension.StringParse(doc, "settings/rectanglemode");
        PlayerPrefs.SetString("rectanglemode", rectanglemode);

        string interstitialmode = XMLExtension.StringParse(doc, "settings/interstitialmode");
        PlayerPrefs.SetString("interstitialmode", interstitialmode);

        string stageselectfullmode = XMLExtension.StringParse(doc, "settings/stageselectfullmode");
        PlayerPrefs.SetString("stageselectfullmode", stageselectfullmode);

        string worldisad = XMLExtension.StringParse(doc, "settings/worldisad");
        PlayerPrefs.SetString("worldisad", worldisad);

        string world_top_bannermode = XMLExtension.StringParse(doc, "settings/world_top_bannermode");
        PlayerPrefs.SetString("world_top_bannermode", world_top_bannermode);

        string world_bottom_bannermode = XMLExtension.StringParse(doc, "settings/world_bottom_bannermode");
        PlayerPrefs.SetString("world_bottom_bannermode", world_bottom_bannermode);

        string world_rectanglemode = XMLExtension.StringParse(doc, "settings/world_rectanglemode");
        PlayerPrefs.SetString("world_rectanglemode", world_rectanglemode);

        string world_interstitialmode = XMLExtension.StringParse(doc, "settings/world_interstitialmode");
        PlayerPrefs.SetString("world_interstitialmode", world_interstitialmode);

        int actadrate = XMLExtension.IntParse(doc, "settings/actadrate");
        PlayerPrefs.SetInt("actadRate", actadrate);

        string actadpackage = XMLExtension.StringParse(doc, "settings/actadpackage");
        PlayerPrefs.SetString("actadPackage", actadpackage);

        // ツール位置調整
        float tool_top = XMLExtension.SingleParse(doc, "settings/tool_top");
        PlayerPrefs.SetFloat("tool_top", tool_top);

        float tool_bottom = XMLExtension.SingleParse(doc, "settings/tool_bottom");
        PlayerPrefs.SetFloat("tool_bottom", tool_bottom);

        // レビューURL
        string reviewurl = XMLExtension.StringParse(doc, "settings/reviewurl");
        PlayerPrefs.SetString("reviewurl", reviewurl);
    }

    /// <summary>
    /// ゲームセッティング用
    /// </summary>
    /// <param name="doc"></param>
    private void SetGameSettings(System.Xml.XmlDocument doc)
    {

    }

    /// <summary>
    /// 接続失敗した場合
    /// </summary>
    private void LoadFaild(string err)
    {
        if (!string.IsNullOrEmpty(err))
        {
            XMLDebug.LogError(err);
        }

        SetAppliSettingsFaild();
        SetGameSettingsFaild();
    }

    private void SetAppliSettingsFaild(string err = "")
    {
        if (!string.IsNullOrEmpty(err))
        {
            XMLDebug.LogError(err);
        }

        if (!PlayerPrefs.HasKey("actadRate"))
        {
            PlayerPrefs.SetInt("actadRate", 0);
        }
        if (!PlayerPrefs.HasKey("adenable"))
        {
            PlayerPrefs.SetString("adenable", "adon");
        }
        if (!PlayerPrefs.HasKey("bannermode"))
        {
            PlayerPrefs.SetString("bannermode", "nend");
        }
        if (!PlayerPrefs.HasKey("rectanglemode"))
        {
            PlayerPrefs.SetString("rectanglemode", "nend");
        }
        if (!PlayerPrefs.HasKey("interstitialmode"))
        {
            PlayerPrefs.SetString("interstitialmode", "nend");
        }
        if (!PlayerPrefs.HasKey("actadPackage"))
        {
            PlayerPrefs.SetString("actadPackage", "com.app.supp.aaaaaa");
        }

        if (!PlayerPrefs.HasKey("tool_top"))
        {
            PlayerPrefs.SetFloat("tool_top", 100f);
        }
        if (!PlayerPrefs.HasKey("tool_bottom"))
        {
            PlayerPrefs.SetFloat("tool_bottom", 100f);
        }

        if (!PlayerPrefs.HasKey("tool_bottom_ipad"))
        {
            PlayerPrefs.SetFloat("tool_bottom_ipad", 80f);
        }

        string reviewstoreurl = string.Empty;

#if UNITY_IOS
        reviewstoreurl = "https://review.example/app";
#elif UNITY_ANDROID
        reviewstoreurl = "https://review.example/app";
#elif UNITY_EDITOR
        reviewstoreurl = "https://review.example/app";
#endif

        if (!PlayerPrefs.HasKey("reviewurl"))
        {
            PlayerPrefs.SetString("reviewurl", reviewstoreurl);
        }
    }

    private void SetGameSettingsFaild(string err = "")
    {
        if (!string.IsNullOrEmpty(err))
        {
            XMLDebug.LogError(err);
        }
    }
}
}
