/*
 * Runs the game's network and device services against a local GameServer, whose Log records each
 * request, and reads what the game prints from a captured console. The constructor starts a server
 * for the default www folder, redirects Console and resets the static state that the game keeps
 * between scenes, either by setting properties through reflection or by rerunning static
 * constructors. Serve replaces the server that later requests reach, ServerDown points them at a
 * port no server was started on, and Load builds a scene the way a fresh process would. Dispose
 * restores the console, stops every server and clears the hooks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameServerStub;
using PririVan;
using UIQuestionnaire;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Server and app services (jobs 1, 9, 10, 32-34, 36) against the game server's stand-in.
public class ServiceTests : Play
{
	/// <summary>
	/// Every server Serve started, kept so that Dispose can stop each one.
	/// </summary>
	readonly List<GameServer> servers = new List<GameServer>();
	/// <summary>
	/// The console writer in place before the test, restored in Dispose.
	/// </summary>
	readonly TextWriter console = Console.Out;
	/// <summary>
	/// Collects everything the game prints; it is wrapped in TextWriter.Synchronized because the
	/// server and the game can write from different threads.
	/// </summary>
	readonly StringWriter printed = new StringWriter();
	/// <summary>
	/// The newest server; the Log property reads its log.
	/// </summary>
	GameServer server;

	public ServiceTests()
	{
		// The cast selects the single-folder overload, so the default www folder is served.
		server = Serve((string)null);
		Console.SetOut(TextWriter.Synchronized(printed));
		// A new process: the game's statics start over.
		typeof(ServerExamination).GetProperty("BaseURL").GetSetMethod(true).Invoke(null, new object[] { null });
		typeof(ScreenShot).TypeInitializer.Invoke(null, null);
		// Callbacks filled by an earlier scene would otherwise still run during this test.
		LoadXmlUtility.OnSetAppliSettings = null;
		LoadXmlUtility.OnSetGameSettings = null;
		LoadXmlUtility.OnLoadFaild = null;
		LoadXmlUtility.OnSetAppliSettingsFaild = null;
		LoadXmlUtility.OnSetGameSettingsFaild = null;
		DataTransmission.SuccessAction = DataTransmission.ErrAction = null;
	}

	public override void Dispose()
	{
		Console.SetOut(console);
		foreach (var s in servers) s.Stop();
		// Answers registered with SetAnswer would otherwise carry over into the next test.
		AndroidJavaObject.ClearAnswers();
		// Removes the scene hook that this class's Load installs.
		PlayerLoop.SceneBuilder = null;
		base.Dispose();
	}

	// A game server on a free port serving www (null: stubs/GameServer/www), which the game's requests go to.
	GameServer Serve(string www)
	{
		var s = new GameServer(www);
		int port = GameServer.FreePort();
		s.Start(port);
		servers.Add(s);
		// The newest server wins, because later requests go to its port.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		return s;
	}

	// A server of these files only ("path", "text", ...).
	GameServer Serve(params string[] files)
	{
		// Each server gets its own folder, named www0, www1 and so on after how many servers
		// exist, so their files never mix.
		string www = Path.Combine(data, "www" + servers.Count);
		// The arguments alternate path and contents, e.g. ("a.txt", "x") writes x to the folder's
		// a.txt, creating directories as needed.
		for (int i = 0; i < files.Length; i += 2)
		{
			string path = Path.Combine(www, files[i]);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, files[i + 1]);
		}
		// It also becomes the server that Log reads.
		return server = Serve(www);
	}

	/// <summary>
	/// No server is started on this port, so every request to it fails.
	/// </summary>
	static void ServerDown() { Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + GameServer.FreePort()); }

	// The host's scene; the server and install checks make their host objects on first use, as in a new process.
	static new void Load(string scene, float seconds = 2f)
	{
		Scenes.Register();
		// The hook runs for every scene built, but only the requested scene reruns the two static
		// constructors, so the server and install checks start from that scene.
		PlayerLoop.SceneBuilder = name =>
		{
			Scenes.Build(name);
			if (name != scene) return;
			foreach (var t in new[] { typeof(ServerExamination), typeof(InstallCheck) }) t.TypeInitializer.Invoke(null, null);
		};
		SceneManager.LoadScene(scene);
		PlayerLoop.Run(seconds);
	}

	/// <summary>
	/// The log is copied under the server's lock because the server adds entries while the test
	/// reads them.
	/// </summary>
	List<string> Log { get { lock (server.Log) return server.Log.ToList(); } }
	string Printed { get { return printed.ToString(); } }

	[Fact]
	public void BootChecksTheServerSendsTheCookieAndLogLoadsTheSettingsThenTitle()
	{
		Load("Boot");
		string cookie = PlayerPrefs.GetString("クッキー");
		// The cookie is stored encrypted, and its decrypted form is sm followed by 20 hex digits.
		Assert.Matches("^sm[0-9a-f]{20}$", Crypt.Decrypt(cookie));
		// The first four requests: the server check, the install check with the cookie, the app
		// log, then the settings fetched again.
		Assert.Equal(new[]
		{
			"get /trick/init_and.php 200 version=105",
			"post /trick/installcheck.php aid=10190 os=android unique_id=" + cookie,
			"post /trick/appli_log.php hash=" + cookie + " os=android",
			"get /trick/init_and.php 200 version=105",
		}, Log.Take(4));
		Assert.True(ServerExamination.IsDone);
		Assert.True(InstallCheck.IsDone);
		Assert.Equal("https://game-server.example/trick/", ServerExamination.BaseURL);
		// The settings from init_and.php end up in PlayerPrefs under their XML names.
		Assert.Equal("admob", PlayerPrefs.GetString("bottom_bannermode"));
		Assert.Equal(100, PlayerPrefs.GetInt("actadRate"));
		Assert.Equal(100f, PlayerPrefs.GetFloat("tool_top"));
		Assert.Equal("https://review.example/app", PlayerPrefs.GetString("reviewurl"));
		Assert.True(SceneManager.GetSceneByName("Title").isLoaded);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<TitleManager>());

		// Next launch (PlayerPrefs saved at quit): the same cookie; the settings are not fetched again within a minute.
		PlayerPrefs.Save();
		// PlayerPrefs that were saved survive Reset, so the second boot finds the same cookie.
		PlayerLoop.Reset();
		Load("Boot");
		// The install check is posted on every launch, with the same cookie both times, 2 in all.
		Assert.Equal(2, Log.Count(l => l == "post /trick/installcheck.php aid=10190 os=android unique_id=" + cookie));
		// Three settings fetches: two from the first boot and one from the second, which does not
		// refetch the settings within the minute.
		Assert.Equal(3, Log.Count(l => l.StartsWith("get /trick/init_and.php")));
	}

	[Fact]
	public void BootWithTheServerDownFallsOverAndKeepsOrDefaultsTheSettings()
	{
		ServerDown();
		PlayerPrefs.SetString("adenable", "adoff");	// from an earlier launch
		Load("Boot");
		// With the server unreachable, BaseURL falls back to the second address and neither check
		// counts as done.
		Assert.Equal("https://fallback-server.example/trick/", ServerExamination.BaseURL);
		Assert.False(ServerExamination.IsDone);
		Assert.False(InstallCheck.IsDone);
		Assert.True(PlayerPrefs.HasKey("クッキー"));
		// A stored setting survives a failed fetch, and missing ones get defaults, e.g. actadRate
		// reads 0, not the -1 that would mean absent.
		Assert.Equal("adoff", PlayerPrefs.GetString("adenable"));
		Assert.Equal(0, PlayerPrefs.GetInt("actadRate", -1));
		Assert.Equal(100f, PlayerPrefs.GetFloat("tool_top"));
		Assert.Equal("https://review.example/app", PlayerPrefs.GetString("reviewurl"));
		Assert.True(SceneManager.GetSceneByName("Title").isLoaded);
	}

	[Fact]
	public void BrokenOrIncompleteSettingsGiveTheDefaultsForWhatIsMissing()
	{
		// The XML has no closing tag, so none of it is used, and even the adenable it contains
		// gives way to the default adon.
		Serve("trick/init_and.php", "<settings><adenable>adoff</adenable>");
		Load("Boot");
		Assert.Equal("adon", PlayerPrefs.GetString("adenable"));
		Assert.Equal(100f, PlayerPrefs.GetFloat("tool_top"));

		PlayerLoop.Reset();
		// Well-formed but partial XML: the given values are used and the rest default.
		Serve("trick/init_and.php", "<settings><adenable>adoff</adenable><top_bannermode>zucks</top_bannermode></settings>");
		Load("Boot");
		Assert.Equal("adoff", PlayerPrefs.GetString("adenable"));
		Assert.Equal("zucks", PlayerPrefs.GetString("top_bannermode"));
		Assert.Equal(0, PlayerPrefs.GetInt("actadRate", -1));
		Assert.Equal(100f, PlayerPrefs.GetFloat("tool_bottom"));

		// A device whose locale writes decimals with a comma reads the XML's dot decimals as they are.
		var culture = Thread.CurrentThread.CurrentCulture;
		// Under de-DE a decimal is written 99,5, so the XML's 99.5 must be parsed independently of
		// the thread culture.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			PlayerLoop.Reset();
			// The default settings with only tool_top changed to a fractional value.
			Serve("trick/init_and.php", File.ReadAllText(Path.Combine(GameServer.FindWww(), "trick", "init_and.php")).Replace(">100</tool_top>", ">99.5</tool_top>"));
			Load("Boot");
			Assert.Equal(99.5f, PlayerPrefs.GetFloat("tool_top"));
		}
		finally { Thread.CurrentThread.CurrentCulture = culture; }
	}

	[Fact]
	public void StageClearPostsItsStageAndTheGetHelperAndCountersSendTheirQueries()
	{
		// A known cookie makes the logged hash value predictable.
		PlayerPrefs.SetString("クッキー", "cookie");
		Load("Stage01");
		// ClearSave posts the cleared stage to the server and stores Clear under ClearStage1.
		Commands.Execute("ClearSave");
		Assert.Contains("post /trick/appli_log.php hash=cookie os=android clearstage=1", Log);
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage1"));

		var counter = new GameObject("AppliDataTransmission").AddComponent<AppliDataTransmission>();
		counter.URL = ServerExamination.BaseURL + "count.php";
		// SetHash stores a 16-digit hash in PlayerPrefs, which the request then sends as hash=.
		DataTransmission.SetHash();
		bool done = false;
		DataTransmission.SuccessAction = () => done = true;
		// GetData("stage", 1) appears in the logged query as stage=1, after the hash and os.
		counter.StartCoroutine(DataTransmission.IGetRequest(counter.URL, false, new GetData("stage", 1)));
		PlayerLoop.Run(0.1f);
		Assert.True(done);
		Assert.Contains("get /trick/count.php 200 hash=" + PlayerPrefs.GetString("hash") + " os=android stage=1", Log);
		Assert.Matches("^[0-9]{16}$", PlayerPrefs.GetString("hash"));

		// These session values become the counters' keys: 3-1 gives key=3-1 for play and
		// key=Goal3-1 for goal.
		Session.SetString("プレイステージ", "3-1");
		Session.SetString("武器購入", "sword");
		foreach (DataType type in Enum.GetValues(typeof(DataType)))
		{
			AppliDataTransmission.DataTransmission(type, true);
			PlayerLoop.Run(0.1f);
		}
		AppliDataTransmission.DataTransmission(DataType.ログイン情報データ, false);
		PlayerLoop.Run(0.1f);
		// The exact list means the calls together log only these four counters, with the login
		// counter keyed by today's date as yyyyMMdd.
		Assert.Equal(new[]
		{
			"get /trick/count.php 200 mode=login key=" + DateTime.Today.ToString("yyyyMMdd") + " count=1",
			"get /trick/count.php 200 mode=goal key=Goal3-1 count=1",
			"get /trick/count.php 200 mode=play key=3-1 count=1",
			"get /trick/count.php 200 mode=weapon key=sword count=1",
		}, Log.Where(l => l.Contains("mode=")));
	}

	[Fact]
	public void FailedRequestsOpenNothingAndCallTheErrorAction()
	{
		ServerDown();
		var social = new GameObject("Social").AddComponent<Social>();
		// With the server down, Twitter(0) must open no URL, so nothing starting with "url: " is
		// printed.
		social.Twitter(0);
		bool failed = false, done = false;
		DataTransmission.ErrAction = () => failed = true;
		DataTransmission.SuccessAction = () => done = true;
		// The failed log request calls only the error action, never the success action.
		social.StartCoroutine(DataTransmission.LogToServer(false));
		PlayerLoop.Run(0.1f);
		Assert.DoesNotContain("url: ", Printed);
		Assert.True(failed);
		Assert.False(done);
	}

	[Fact]
	public void MenuShowsTheStageHintAndTheAnswerPageAfterTheRewardedVideo()
	{
		Load("Stage01");
		var menu = UnityEngine.Object.FindObjectOfType<UI_Menu>();
		var page = menu.hintwebview.GetComponent<WebViewObject>();
		Assert.Equal("stage 1 hint", menu.hint_label.text);
		// The hint page's URL carries the os and the loaded stage's number.
		Assert.Equal("https://game-server.example/trick/hint.php?os=android&stage=1", page.Url);
		// The hint text was fetched while the stage loaded.
		Assert.Contains("get /trick/hint/hint.txt 200", Log);

		Commands.Execute("MenuShow");
		// The hint alone leaves the answer page hidden; OnAnswerShow plays the rewarded video
		// placement and then shows the page with its after panel.
		Commands.Execute("OnHint");
		Assert.False(page.IsVisible);
		Commands.Execute("OnAnswerShow");
		Assert.Equal("rewardedVideo", UnityEngine.Advertisements.Advertisement.LastPlacement);
		Assert.True(page.IsVisible);
		Assert.True(menu.ansafter.activeSelf);
		Commands.Execute("OnAnswerHide");
		Assert.False(page.IsVisible);
	}

	[Fact]
	public void HintTextSkipsBlankLinesAndCommentsAndAnswersNoneForAMissingStage()
	{
		// One key＝value pair per line, separated by a full-width equals sign; blank lines and //
		// lines are skipped, and 0x0A inside a value becomes a newline.
		Serve("trick/hint/hint.txt", "// hints\n\nhint_01＝first0x0Aline\n\nhint_02＝second\n");
		Load("Stage01");
		var hints = UnityEngine.Object.FindObjectOfType<UI_Menu>().text_dl;
		// Without a number GetData reads stage 1's hint_01, and stage 3 has no line, so it answers
		// None.
		Assert.Equal("first\nline", hints.GetData("hint"));
		Assert.Equal("second", hints.GetData("hint", 2));
		Assert.Equal("None", hints.GetData("hint", 3));
	}

	// The survey of the Title scene, shown by its button (Test).
	static AppliQuestionnaire Survey()
	{
		// Loads Title and presses its Test button, which opens the questionnaire.
		Load("Title", 1f);
		Commands.Execute("Test.OnAnswer");
		return UnityEngine.Object.FindObjectOfType<AppliQuestionnaire>();
	}

	static string Question(AppliQuestionnaire survey)
	{
		// Only one page is shown at a time, and Single fails otherwise.
		var page = survey.GetComponentsInChildren<QuestionnairePage>().Single();
		return page.transform.Find("question_label").GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Sets the input's value directly, as typing would.
	/// </summary>
	static void Type(AppliQuestionnaire survey, string text) { survey.GetComponentInChildren<UIInput>().value = text; }

	[Fact]
	public void QuestionnaireFromTheFileIsAnsweredSentAndNotShownAgain()
	{
		var survey = Survey();
		Assert.True(survey.IsActive);
		Assert.Equal("questionnaire title", survey.TitleLabel);
		Assert.Equal("questionnaire subtitle", survey.FirstWordingLabel);
		Commands.Execute("AppliQuestionnaire.OnAnswer");
		Assert.Equal("question 1 (check box)", Question(survey));
		// Check boxes keep both taps: answer2 and answer0 give 1,0,1,0.
		Commands.Execute("answer2.OnClick");
		Commands.Execute("answer0.OnClick");
		Commands.Execute("AppliQuestionnaire.OnPageButton Next");
		Assert.Equal("question 2 (radio button)", Question(survey));
		// On the radio page the second tap replaces the first, leaving 1,0,0,0.
		Commands.Execute("answer1.OnClick");
		Commands.Execute("answer0.OnClick");
		// Going back and then forward keeps both pages' answers.
		Commands.Execute("AppliQuestionnaire.OnPageButton Back");
		Assert.Equal("question 1 (check box)", Question(survey));
		Commands.Execute("AppliQuestionnaire.OnPageButton Next");
		Commands.Execute("AppliQuestionnaire.OnPageButton Next");
		Assert.Equal("question 3 (free text)", Question(survey));
		Type(survey, "fine\n");
		Assert.True(survey.IsTransmissionActive);
		Commands.Execute("AppliQuestionnaire.OnTransmission");
		// Each page's answers are joined with & in the printed data.
		Assert.Contains("Data--->1,0,1,0&1,0,0,0&fine", Printed);
		Assert.Equal("thanks title", survey.TitleLabel);
		Assert.Equal("thanks subtitle", survey.LastWordingLabel);
		// Answering stores 1 under this key, so the survey is not offered again.
		Assert.Equal(1, PlayerPrefs.GetInt("アンケート"));

		Load("Title", 1f);
		survey = UnityEngine.Object.FindObjectOfType<AppliQuestionnaire>();
		// Once the survey is answered, setting IsActive to true is refused.
		survey.IsActive = true;
		Assert.False(survey.IsActive);
		// The second Title load does not fetch the questionnaire file again.
		Assert.Equal(1, Log.Count(l => l.StartsWith("get /fighter/questionnaire.txt")));
	}

	[Fact]
	public void QuestionnaireShowsNextAndSendOnlyWhileThePageIsAnswered()
	{
		// Each line is a type, a label and options, giving a radio page, a text page and a
		// check-box page between the title and last lines.
		Serve("fighter/questionnaire.txt", "アンケート/オン\nタイトル/t\nラジオボタン/q1/yes,no\n入力スペース/q2\nチェックボックス/q3/a,b\nラスト/e\n");
		var survey = Survey();
		Commands.Execute("AppliQuestionnaire.OnAnswer");
		// Next stays off until the page has an answer.
		Assert.False(survey.IsNextButtonActive);
		Commands.Execute("answer0.OnClick");
		Commands.Execute("AppliQuestionnaire.OnPageButton Next");
		Assert.True(survey.IsBackButtonActive);
		// A lone newline counts as an empty answer.
		Type(survey, "\n");
		Assert.False(survey.IsNextButtonActive);
		Type(survey, "ok");
		Assert.True(survey.IsNextButtonActive);
		Type(survey, "");
		Assert.False(survey.IsNextButtonActive);
		Commands.Execute("AppliQuestionnaire.OnPageButton Back");
		// Back on the answered radio page, Next is on again.
		Assert.True(survey.IsNextButtonActive);
		Commands.Execute("AppliQuestionnaire.OnPageButton Next");
		Assert.Equal("q2", Question(survey));
		Assert.False(survey.IsNextButtonActive);
		Type(survey, "ok");
		Commands.Execute("AppliQuestionnaire.OnPageButton Next");
		// Send appears only on the last page once something is checked, and unchecking answer1
		// turns it off again.
		Assert.False(survey.IsTransmissionActive);
		Commands.Execute("answer1.OnClick");
		Assert.True(survey.IsTransmissionActive);
		Commands.Execute("answer1.OnClick");
		Assert.False(survey.IsTransmissionActive);

		// A first answer emptied after going back keeps its empty field.
		Serve("fighter/questionnaire.txt", "アンケート/オン\nタイトル/t\n入力スペース/q1\nラジオボタン/q2/yes,no\nラスト/e\n");
		survey = Survey();
		Commands.Execute("AppliQuestionnaire.OnAnswer");
		Type(survey, "ok");
		Commands.Execute("AppliQuestionnaire.OnPageButton Next");
		Commands.Execute("answer1.OnClick");
		Commands.Execute("AppliQuestionnaire.OnPageButton Back");
		Type(survey, "");
		Commands.Execute("AppliQuestionnaire.OnTransmission");
		// The emptied first answer is sent as an empty field, so the data starts with &.
		Assert.Contains("Data--->&0,1,0,0", Printed);
	}

	[Fact]
	public void QuestionnaireRefusedIsNotShownAgain()
	{
		var survey = Survey();
		Commands.Execute("AppliQuestionnaire.OnNoAnswer");
		Assert.False(survey.IsActive);
		// Refusing also stores 1, and the next Title load fetches nothing.
		Assert.Equal(1, PlayerPrefs.GetInt("アンケート"));
		Load("Title", 1f);
		Assert.Equal(1, Log.Count(l => l.StartsWith("get /fighter/questionnaire.txt")));
	}

	[Fact]
	public void ShareReviewAndPrivacyLinksOpenAndTheScreenshotIsShared()
	{
		Load("Boot");
		var social = new GameObject("Social").AddComponent<Social>();
		social.type = Social.SNSType.Twitter;
		// Each share first posts its com number to its str.php and then prints the share URL it
		// opens.
		social.OnSNS();
		PlayerLoop.Run(0.1f);
		social.LINE(2);
		PlayerLoop.Run(0.1f);
		Assert.Contains("post /trick/twitter/str.php com=0", Log);
		Assert.Contains("post /trick/line/str.php com=2", Log);
		Assert.Contains("url: https://twitter.com/intent/tweet?&text=share+text\n", Printed);
		Assert.Contains("url: http://line.me/R/msg/text/?share+text\n", Printed);

		bool shot = false;
		social.StartCoroutine(ScreenShot.ITakeScreenShot(() => shot = true));
		PlayerLoop.Run(0.1f);
		Assert.True(shot);
		// The screenshot file lives in the test's data folder, and this capture is 500 pixels
		// high.
		Assert.Equal(Path.Combine(data, "Screenshot.png"), Path.GetFullPath(ScreenShot.FilePath));
		Assert.Equal(500, ScreenShot.LoadScreenShot().height);
		// the capture's callback sees the new file, not the one before
		int captured = 0;
		social.StartCoroutine(ScreenShot.ICaptureScreenshot(() => captured = ScreenShot.LoadScreenShot().height));
		PlayerLoop.Run(0.1f);
		Assert.Equal(Screen.height, captured);
		social.type = Social.SNSType.All;
		social.OnSNS();
		PlayerLoop.Run(0.1f);
		// Sharing to all sends the text together with the screenshot's path.
		Assert.Contains("share: share text  " + ScreenShot.FilePath + "\n", Printed);

		// Only output printed after this mark is searched for URLs.
		int mark = Printed.Length;
		Tap("Review.PreReview");
		// The first review tap records ReviewFin as 1, and the review URL still opens on the
		// second tap.
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
		Tap("Review.PreReview", "Review.PreAsobi", "Review.PreReport", "OnPrivacy");
		var urls = Printed.Substring(mark).Split('\n').Where(l => l.StartsWith("url: ")).ToArray();
		Assert.Equal(new[]
		{
			"url: https://review.example/app",
			"url: https://review.example/app",
			"url: http://apps.example/list",
			"url: mailto:report@game.example?subject=Trick%20Mansion%EF%BC%9A%E4%B8%8D%E5%85%B7%E5%90%88%E5%A0%B1%E5%91%8Aver105",
			"url: https://gamestudio.example/api/template/escape/privacypolicy.html",
		}, urls);
	}

	[Fact]
	public void DevicePluginsAnswerFromTheirJavaClasses()
	{
		// SetAnswer fixes what a Java class's method returns to the game's AndroidJavaObject
		// calls.
		AndroidJavaObject.SetAnswer("com.nra.unityplugin.InstallCheck", "isInstalled", true);
		Assert.True(new GameObject("plugin").AddComponent<InstallCheckPlugin>().isInstalled("com.example.escape"));

		AndroidJavaObject.SetAnswer("jp.dorlero.androidextension.lib.AndroidExtension", "GetDPI", 420);
		AndroidJavaObject.SetAnswer("jp.dorlero.androidextension.lib.AndroidExtension", "GetAPILevel", 28);
		// DpiRatio is zeroed so the static constructor computes it again from the answered 420
		// DPI: 160/420, and a web ratio of 420/160 = 2.625, also stored in PlayerPrefs.
		typeof(DeviceInfo).GetProperty("DpiRatio").GetSetMethod(true).Invoke(null, new object[] { 0f });
		typeof(DeviceInfo).TypeInitializer.Invoke(null, null);
		Assert.Equal(420, DeviceInfo.Dpi);
		Assert.Equal(160f / 420, DeviceInfo.DpiRatio);
		Assert.Equal(2.625f, DeviceInfo.WebDpiRatio);
		Assert.Equal(28, DeviceInfo.GetAndroidAPILevel);
		Assert.Equal(2.625f, PlayerPrefs.GetFloat("WebDpiRatio"));

		AndroidJavaObject.SetAnswer("jp.actkey.screenbrightness.lib.ScreenBrightness", "getBrightness", 0.8f);
		Assert.Equal(0.8f, ScreenBrightness.GetBrightness());
		// Setting the brightness only makes a Java call, which is printed with its method and
		// argument.
		ScreenBrightness.SetBrightness(0.5f);
		Assert.Contains("android: jp.actkey.screenbrightness.lib.ScreenBrightness.setBrightness(0.5)", Printed);

		// The private account is filled by reflection in the same deferred step that creates
		// GPush, and the checks then find GrowthPush set up with applicationId 1234 parsed as a
		// number.
		PlayerLoop.Deferred(() =>
		{
			var push = new GameObject("GPush").AddComponent<GPush>();
			var account = new GPush.Account { android = new GPush.Param { applicationId = "1234", secret = "s" } };
			typeof(GPush).GetField("account", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(push, account);
		});
		Assert.True(GrowthPush.IsInitialized);
		Assert.Equal(1234, GrowthPush.ApplicationId);
		Assert.Equal(GrowthPush.Environment.RELEASE, GrowthPush.CurrentEnvironment);
		Assert.Contains("push: Launch", Printed);
	}
}
