using UnityEngine;
using System;

/// <summary>
/// Screen density and device data, worked out on first access to any member and mirrored into
/// PlayerPrefs.
/// </summary>
public class DeviceInfo
{
    public static int Dpi { get; private set; }

    public static float DpiRatio { get; private set; }

    public static float WebDpiRatio { get; private set; }

    /// <summary>
    /// タブレットかどうかを返します。
    /// </summary>
    public static bool IsTablet { get; private set; }


    public static int GetAndroidAPILevel { get; private set; }

    public static string GetAndroidType { get; private set; }

    public static string GetiPhoneType { get; private set; }

    private static AndroidJavaObject androidJavaObject;

    /// <summary>
    /// On an Android device the Java object is made before GetSystemInfo and GetDispInfo run,
    /// because both call its static methods; elsewhere it stays null and they skip it.
    /// </summary>
    static DeviceInfo()
    {


#if UNITY_ANDROID && !UNITY_EDITOR
        androidJavaObject = new AndroidJavaObject("jp.dorlero.androidextension.lib.AndroidExtension");
#endif

        GetAndroidAPILevel = 0;
        GetiPhoneType = "iPhone4S";
        GetSystemInfo();
        GetDispInfo();

        if (PlayerPrefs.HasKey("Dpi"))
        {
            Dpi = PlayerPrefs.GetInt("Dpi", 0);
        }

        // The 0.5 defaults apply only when a key is missing. GetDispInfo has just written these
        // keys.
        DpiRatio = PlayerPrefs.GetFloat("DpiRatio", 0.5f);
        WebDpiRatio = PlayerPrefs.GetFloat("WebDpiRatio", 0.5f);
        IsTablet = (PlayerPrefs.GetString("istablet", "false") == "true");

        Debug.Log("Dpi->" + Dpi + "/DpiRatio->" + DpiRatio + "/WebDpiRatio->" + WebDpiRatio);

    }
    /// <summary>
    /// 端末の情報を取得します。
    /// </summary>
    /// <returns>The system info.</returns>
    private static void GetSystemInfo()
    {
        GetAndroidType = SystemInfo.deviceModel;
        GetAndroidAPILevel = 0;
        if (androidJavaObject != null)
        {
            GetAndroidAPILevel = androidJavaObject.CallStatic<int>("GetAPILevel");
        }
    }

    /// <summary>
    /// iPhone機種判別
    /// </summary>
    /// <returns>端末名</returns>
    private static string AppleDeviceType(string type)//機種判別
    {
        string retdata = string.Empty;

        //iPhoneの判定
        if (type.Contains("iPhone")) {
            if (type == "iPhone4,1") {        //iPhone4S→iOS6
                retdata = "iPhone4S";
            } else if (type == "iPhone5,1" || type == "iPhone5,2") {    //iPhone5→iOS6
                retdata = "iPhone5";
            } else if (type == "iPhone5,3" || type == "iPhone5,4") {    //iPhone5c→iOS7
                retdata = "iPhone5c";
            } else if (type == "iPhone6,1" || type == "iPhone6,2") {    //iPhone5s→iOS7
                retdata = "iPhone5s";
            } else if (type == "iPhone7,1") {    //iPhone6 Plus→iOS8
                retdata = "iPhone6 Plus";
            } else if (type == "iPhone7,2") {    //iPhone6→iOS8
                retdata = "iPhone6";
            } else if (type == "iPhone8,1") {    //iPhone6s→iOS8
                retdata = "iPhone6s";
            } else if (type == "iPhone8,2") {    //iPhone6s Plus→iOS8
                retdata = "iPhone6s Plus";
            } else if (type == "iPhone8,4") {    //iPhone SE→iOS8.3
                retdata = "iPhone SE";
            } else if (type == "iPhone9,1" || type == "iPhone9,3") {    //iPhone7 (iPhone9,1のみ)→iOS10
                retdata = "iPhone7";
            } else if (type == "iPhone9,2" || type == "iPhone9,4") {    //iPhone7 Plus→iOS10
                retdata = "iPhone7 Plus";
            }

            //iPadの判定
        } else if (type.Contains("iPad")) {
            if (type == "iPad1,1") {  //iPad(無印：1st)→iOS2/gen 2.1/4.0/5.1
                retdata = "iPad";
            } else if (type == "iPad2,1" || type == "iPad2,2" || type == "iPad2,3" || type == "iPad2,4") { //iPad2
                retdata = "iPad2";
            } else if (type == "iPad2,5" || type == "iPad2,6" || type == "iPad2,7") { //iPad mini
                retdata = "iPad mini";
            } else if (type == "iPad3,1" || type == "iPad3,2" || type == "iPad3,3") { //iPad3
                retdata = "iPad 3rd";
            } else if (type == "iPad3,4" || type == "iPad3,5" || type == "iPad3,6") { //iPad4
                retdata = "iPad 4th";
            } else if (type == "iPad4,1" || type == "iPad4,2" || type == "iPad4,3") { //iPad Air→iOS7.0
                retdata = "iPad Air";
            } else if (type == "iPad4,4" || type == "iPad4,5" || type == "iPad4,6") { //iPad mini2→iOS7.0
                retdata = "iPad mini2";
            } else if (type == "iPad4,7" || type == "iPad4,8" || type == "iPad4,9") { //iPad mini3→iOS7.0
                retdata = "iPad mini3";
            } else if (type == "iPad5,1" || type == "iPad5,2") {// iPad mini 4 (Cellular)→iOS9.0
                retdata = "iPad mini4";
            } else if (type == "iPad5,3" || type == "iPad5,4") {// iPad Air2→iOS8.1
                retdata = "iPad Air2";
            } else if (type == "iPad6,3" || type == "iPad6,4" || type == "iPad6,7" || type == "iPad6,8") {// iPad Pro→iOS9.0
                retdata = "iPad Pro";
            }
        } else {    //判別不能な場合はデフォルトでiPhone4表示
            retdata = "iPhone4(Unknown)";
        }
        return retdata;
    }

    //解像度取得
    private static void GetDispInfo()
    {
        // DpiRatio is still 0 when the static constructor calls this, so detection runs on every
        // launch.
        if (DpiRatio > 0)
        {
            return;
        }

		DpiRatio = 0.5f;
		WebDpiRatio = 2f;
		IsTablet = false;

        int dpi = 0;
        if (androidJavaObject != null)
        {
            dpi = androidJavaObject.CallStatic<int>("GetDPI");
        }

        // When the plugin object is null, dpi stays 0, which falls to the default case (both
        // ratios 1).
        PlayerPrefs.SetInt("Dpi", dpi);
        GetAndroidRatio(dpi);

        PlayerPrefs.SetFloat("DpiRatio", DpiRatio);
        PlayerPrefs.SetFloat("WebDpiRatio", WebDpiRatio);
        PlayerPrefs.SetString("istablet", IsTablet ? "true" : "false");
    }

    /// <summary>
    /// DpiRatio is 160/dpi and WebDpiRatio is dpi/160. For example, 480 gives 0.333 and 3.
    /// An unknown density (0) gets 1 and 1.
    /// </summary>
    private static void GetAndroidRatio(int densitydpi)
    {
        switch (densitydpi)
        {
            //2DLowdpi
            case 120: //Apple4後期
                DpiRatio = 1.333f;
                WebDpiRatio = 0.75f;
                break;
            //2DMiddledpi
            case 160: //Apple Retina
                DpiRatio = 1f;
                WebDpiRatio = 1f;
                break;
            //2DHighdpi
            case 240: //Apple5以降
                DpiRatio = 0.666f;
                WebDpiRatio = 1.5f;
                break;
            //2DVeryHighdpi
            case 320:
                DpiRatio = 0.5f;
                WebDpiRatio = 2f;
                break;
            case 480:
                DpiRatio = 0.333f;
                WebDpiRatio = 3f;
                break;
            case 640:
                DpiRatio = 0.25f;
                WebDpiRatio = 4f;
                break;

            default:
                DpiRatio = densitydpi > 0 ? 160f / densitydpi : 1f;
                WebDpiRatio = densitydpi > 0 ? densitydpi / 160f : 1f;
                break;
        }
    }
}
