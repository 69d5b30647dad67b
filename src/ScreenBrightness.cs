using UnityEngine;

/**
 * Android端末の画面の明るさを調整するプラグインのC#ラッパークラス.
 */
public class ScreenBrightness
{

  // プラグインのクラスへの参照
#if UNITY_ANDROID && !UNITY_EDITOR
  private static AndroidJavaObject androidJavaObject = new AndroidJavaObject("jp.actkey.screenbrightness.lib.ScreenBrightness");
#else
  private static AndroidJavaObject androidJavaObject = null;
#endif

  /**
   * 画面の明るさを指定する.
   * @param val 明るさ 0(暗)～255(明)
   */
  public static void SetBrightness(float val)
  {
    if (androidJavaObject != null) 
	{
      androidJavaObject.CallStatic("setBrightness", val);
    }
  }

  /**
   * 明るさを返す.
   * @return 現在の明るさ 輝度がわからなければ -1.0f を返す
   */
  public static float GetBrightness()
  {
    if (androidJavaObject != null) 
	{
      return androidJavaObject.CallStatic<float>("getBrightness");
    }
    // -1 means the brightness is unknown because the plugin object is missing.
    return -1f ;
  }
}
