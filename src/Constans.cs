/*
 * Compile-time constants for the app: identity and version strings, server base URLs with relative
 * endpoint paths, and a damage popup threshold.
 */
using UnityEngine;
public static class Constans
{

	public const string バンドル名 = "jp.dorlero.trick";
	public const string アプリ名 = "Trick Mansion";

	//--------------------
	public const string バンドルバージョン = "1.0.5";
	/// <summary>
	/// Uses the same digits as the bundle version, without the dots.
	/// </summary>
	public const string バージョン = "105";

	#region "サーバ情報"
	public const string OS = "android";

	public const string AppBundle = "trick";
	public const string and_aid = "ANDROID_APP_ID";
	public const string ios_aid = "IOS_APP_ID";

	public const string baseurl = "https://play.example/";
	public const string subbaseurl = "http://sub.example/";
	//ファイル群
	//インストールチェック
	public const string AndroidInstalCheckURL = "access_a.php";
	public const string iOSInstalCheckURL = "access_i.php";

	//脱出ゲームスクリプトURL
	public const string ActPackageURL = "api/escape/actpackage.php";

	//シェア
	public const string TwitterURL = "twitter/str.php";
	public const string LINEURL = "line/str.php";
	/// <summary>
	/// Holds the same path as TwitterURL.
	/// </summary>
	public const string ShareURL = "twitter/str.php";

    //XMLロード
	public const string LoadXML_a_URL = "init_and.php";
	public const string LoadXML_i_URL = "init_ios.php";

	//登録サーバ通信
	public const string RegistryURL = "appli_log.php";

	//所持チェック
	public const string InstallCheck = "installcheck.php";

    //バナーリンク
	public const string EscapeBannerURL = "api/escape/escape_icon.php";

	//プライバシーポリシー
	public const string PolicyURL = "https://play.example/api/template/escape/privacypolicy.html";
	#endregion

	//ダメージ表示
	public const decimal DamagePopupMedium = 20M;//中

}
