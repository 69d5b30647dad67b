/*
 * Asks an Android Java plugin whether the app named by the given package is installed, creating
 * and disposing a fresh Java object on each call.
 */
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour
{
    /// <summary>
    /// 指定のアドレスがインストール済みならtrueを返す
    /// </summary>
    /// <param name="url">URL（package名まで）</param>
    /// <returns>true：インストール済み、false：未インストール</returns>
    public bool isInstalled(string url)
    {
        bool ret = false;

        AndroidJavaObject plugin = new AndroidJavaObject("com.nra.unityplugin.InstallCheck");
        ret = plugin.Call<bool>("isInstalled", new object[] { url });
        plugin.Dispose();

        Debug.Log("isInstalledisInstalledisInstalledisInstalledisInstalled    bbbb=" + ret);
        return ret;
    }
}
