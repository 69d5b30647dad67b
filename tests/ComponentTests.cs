/*
 * Drives single scene components through their public members, private fields and Unity messages,
 * with PlayerLoop advancing frames or seconds between calls. Place fills a component's serialized
 * fields while its object is inactive, so the values are there when it wakes. Child parents a new
 * component under another. Scene loads go through PlayerLoop.SceneBuilder, which some tests point
 * at a builder that makes one object named after the scene. Dispose clears that builder so the
 * next test starts without it. The asserted layout numbers fit a 640x1136 screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameExtention;
using MyFader;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Components for scene designers (jobs 37-39): each driven through its own members.
public class ComponentTests : Play
{
	public override void Dispose()
	{
		PlayerLoop.SceneBuilder = null;
		base.Dispose();
	}

	// Adds T to go with its serialized fields filled before it wakes, as a scene holds it.
	static T Place<T>(GameObject go, params object[] fields) where T : Component
	{
		// Unity calls neither Awake nor OnEnable on a component added to an inactive object until
		// the object is activated, so both see the fields set in the loop.
		go.SetActive(false);
		var component = go.AddComponent<T>();
		// fields holds name and value pairs, so it must have an even length; an odd count reads
		// past its end. A name matching no field makes GetField return null, and SetValue then
		// throws.
		for (int i = 0; i < fields.Length; i += 2)
			typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
		go.SetActive(true);
		return component;
	}

	static T Child<T>(string name, Component parent) where T : Component
	{
		var component = new GameObject(name).AddComponent<T>();
		// Setting parent this way keeps the child's world position.
		component.transform.parent = parent.transform;
		return component;
	}

	[Fact]
	public void FadeManagerDarkensLoadsTheSceneAndBrightensIt()
	{
		PlayerLoop.SceneBuilder = name => new GameObject(name);
		var manager = new GameObject("FadeManager").AddComponent<FadeManager>();
		var black = Child<UISprite>("black", manager);
		manager.NGUISprite = black;
		manager.LoadLevel("Stage02", 0.5f, 0.5f);
		// With half-second times, the black sprite is about 0.6 opaque at 0.3 s (0.3 / 0.5). The
		// scene has changed by 0.7 s, and by 1.4 s the sprite is clear and inactive.
		PlayerLoop.Run(0.3f);
		Assert.InRange(black.color.a, 0.5f, 0.7f);
		PlayerLoop.Run(0.4f);
		Assert.Equal("Stage02", SceneManager.GetActiveScene().name);
		PlayerLoop.Run(0.7f);
		Assert.Equal(0f, black.color.a);
		Assert.False(black.gameObject.activeSelf);
		manager.NowLoadingLabel = new GameObject("label").AddComponent<UILabel>();
		manager.NowLoadingDot = new GameObject("dot").AddComponent<UILabel>();
		// While loading shows, the black stays fully opaque and the dot label grows; after 19
		// frames it reads four dots. LoadingStop then clears the dots and hides the label.
		FadeManager.LoadingStart();
		for (int i = 0; i < 19; i++) PlayerLoop.Step();
		Assert.Equal("....", manager.NowLoadingDot.text);
		Assert.Equal(1f, black.color.a);
		FadeManager.LoadingStop();
		PlayerLoop.Run(0.1f);
		Assert.Equal("", manager.NowLoadingDot.text);
		Assert.False(manager.NowLoadingLabel.gameObject.activeSelf);
	}

	[Fact]
	public void CameraFadeAndTheMaskFadesCutTheirMasks()
	{
		PlayerLoop.SceneBuilder = name => new GameObject(name);
		var root = new GameObject("fade");
		var body = Child<Transform>("body", root.transform).gameObject;
		var mask = Child<Image>("mask", body.transform);
		var label = Child<Text>("label", body.transform);
		Place<CameraFade>(root, "body", body, "loading_label", label);
		// An Out fade of 0.25 s opens the mask fully (_Range 1) and hides the label, after which
		// no fade is active.
		CameraFade.Start(CameraFade.Mode.Out, 0.25f);
		PlayerLoop.Run(0.5f);
		Assert.Equal(1f, mask.material.GetFloat("_Range"));
		Assert.Equal(0f, label.color.a);
		Assert.False(CameraFade.IsActive);
		// an Out fade held by the lock longer than its time still fades after the lock
		CameraFade.IsFadeLock = true;
		CameraFade.Start(CameraFade.Mode.Out, 0.25f);
		PlayerLoop.Run(0.5f);
		CameraFade.IsFadeLock = false;
		PlayerLoop.Step();
		// One frame after the lock is released, the range is expected between 0 and 0.5 rather
		// than at 1, so the held fade runs from its start.
		Assert.InRange(mask.material.GetFloat("_Range"), 0f, 0.5f);
		PlayerLoop.Run(0.5f);
		Assert.False(CameraFade.IsActive);
		// Trans closes the mask (_Range 0), loads the scene and shows a prefix of "Now Loading" in
		// the label. It then opens the mask and deactivates the body.
		CameraFade.Trans(0.25f, "Stage03");
		PlayerLoop.Run(0.5f);
		Assert.Equal("Stage03", SceneManager.GetActiveScene().name);
		Assert.Equal(0f, mask.material.GetFloat("_Range"));
		Assert.True(label.text.Length > 0 && "Now Loading".StartsWith(label.text));
		PlayerLoop.Run(1.5f);
		Assert.Equal(1f, mask.material.GetFloat("_Range"));
		Assert.False(body.activeSelf);
		Assert.False(CameraFade.IsActive);
		var image = new GameObject("cutout").AddComponent<FadeImage>();
		// FadeImage writes one minus the cutout to its material, 1 - 0.25 = 0.75, while Range
		// keeps 0.25. A cutout of 0 disables the image.
		image.UpdateMaskCutout(0.25f);
		Assert.Equal(0.75f, image.material.GetFloat("_Range"));
		Assert.Equal(0.25f, image.Range);
		image.UpdateMaskCutout(0f);
		Assert.False(image.enabled);
		var mat = new Material();
		// FadeUI, driven through IFade, writes the value to its material unchanged: 0.4 in and 0.4
		// out.
		IFade cutout = Place<FadeUI>(new GameObject("ui", typeof(Mask), typeof(RawImage)), "mat", mat);
		cutout.UpdateMaskCutout(0.4f);
		Assert.Equal(0.4f, mat.GetFloat("_Range"));
		Assert.Equal(0.4f, cutout.Range);
	}

	[Fact]
	public void ImageFadeAndShakeScreenEndWhereTheirTweensShouldLeaveThem()
	{
		var curtain = new GameObject("curtain");
		var sprite = curtain.AddComponent<SpriteRenderer>();
		var fade = curtain.AddComponent<ImageFade>();
		fade.start_color = Color.clear;
		fade.end_color = Color.black;
		// FadeStart tweens the sprite colour from start_color to end_color, and FadeReverse tweens
		// it back. The extra 0.1 s lets each tween finish. FadeReset sets white, not start_color.
		fade.StartCoroutine(fade.FadeStart(0.5f));
		PlayerLoop.Run(0.6f);
		Assert.Equal(Color.black, sprite.color);
		fade.StartCoroutine(fade.FadeReverse(0.5f));
		PlayerLoop.Run(0.6f);
		Assert.Equal(Color.clear, sprite.color);
		fade.FadeReset();
		Assert.Equal(Color.white, sprite.color);
		var screen = new GameObject("screen");
		screen.transform.localPosition = new Vector3(1f, 2f, 0f);
		var shake = screen.AddComponent<ShakeScreen>();
		shake.shake_position = new Vector3(0.2f, 0f, 0f);
		// A frame runs at (1, 2, 0) before the shake starts, and after the shake the object is
		// expected back there.
		PlayerLoop.Step();
		shake.StartCoroutine(shake.ShakeStart(0.5f, 0.1f));
		// The largest x over 30 frames must pass 1.1, more than half the 0.2 shake beyond the
		// start x of 1.
		float farthest = 0f;
		for (int i = 0; i < 30; i++)
		{
			PlayerLoop.Step();
			farthest = Mathf.Max(farthest, screen.transform.localPosition.x);
		}
		Assert.True(farthest > 1.1f);
		PlayerLoop.Run(0.5f);
		Assert.Equal(new Vector3(1f, 2f, 0f), screen.transform.localPosition);
	}

	[Fact]
	public void SpriteAndTextureControllersSwitchByNameAndNumber()
	{
		var door = new GameObject("door");
		var renderer = door.AddComponent<SpriteRenderer>();
		// Sprites are chosen by name or by list index, and GetNowSprite returns the name.
		// TextureController uses the same member names and sets mainTexture on the material in its
		// myself field.
		var sprites = Place<SpriteController>(door, "sprite", new List<Sprite> { new Sprite { name = "open" }, new Sprite { name = "shut" } });
		sprites.Change("shut");
		Assert.Equal("shut", renderer.sprite.name);
		Assert.Equal(1, sprites.GetNowSpriteNum());
		sprites.ChangeNum(0);
		Assert.Equal("open", sprites.GetNowSprite());
		var textures = new List<Texture> { new Texture2D(1, 1) { name = "day" }, new Texture2D(1, 1) { name = "night" } };
		var wall = new Material();
		var walls = Place<TextureController>(new GameObject("wall"), "change_textures", textures, "myself", wall);
		walls.Change("night");
		Assert.Same(textures[1], wall.mainTexture);
		Assert.Equal(1, walls.GetNowSpriteNum());
		walls.ChangeNum(0);
		Assert.Equal("day", walls.GetNowSprite());
	}

	[Fact]
	public void SpritePartsFadeEveryPartTogether()
	{
		var body = new GameObject("body");
		var arm = Child<SpriteRenderer>("arm", body.transform);
		var leg = Child<SpriteRenderer>("leg", body.transform);
		var parts = body.AddComponent<SpriteParts>();
		// LerpAlpha(false, 0.5) fades every child renderer toward alpha 0 over 0.5 s, so at 0.25 s
		// both are near 0.5 and equal.
		parts.StartCoroutine(parts.LerpAlpha(false, 0.5f));
		PlayerLoop.Run(0.25f);
		Assert.InRange(arm.color.a, 0.4f, 0.6f);
		Assert.Equal(arm.color.a, leg.color.a);
		PlayerLoop.Run(0.5f);
		Assert.Equal(0f, arm.color.a);
		Assert.Equal(0f, leg.color.a);
	}

	[Fact]
	public void TextureOffsetsScrollTheMaterialAndWrapAtOne()
	{
		var river = new GameObject("river");
		var water = river.AddComponent<SpriteRenderer>();
		// A speed of (50, 0) moves the offset 0.5 a second in the negative direction: -0.5 after 1
		// s, then -1.25 after 2.5 s, which wraps to -0.25.
		Place<GlobalTextureOffset>(river, "speed", new Vector2(50f, 0f));
		PlayerLoop.Run(1f);
		Assert.InRange(water.material.GetTextureOffset("_MainTex").x, -0.51f, -0.49f);
		PlayerLoop.Run(1.5f);
		Assert.InRange(water.material.GetTextureOffset("_MainTex").x, -0.26f, -0.24f);
		var belt = new GameObject("belt");
		var rubber = belt.AddComponent<SpriteRenderer>();
		var offset = belt.AddComponent<TextureOffset>();
		offset.speed = new Vector2(0f, 100f);
		// InitSpeed is expected to restore 100, the speed in place at the first frame, not the 50
		// set after it. The 30 Run calls advance the offset without stepping the loop.
		PlayerLoop.Step();
		offset.SetSpeed(new Vector2(0f, 50f));
		for (int i = 0; i < 30; i++) offset.Run();
		Assert.InRange(rubber.material.GetTextureOffset("_MainTex").y, -0.26f, -0.24f);
		offset.InitSpeed();
		Assert.Equal(new Vector2(0f, 100f), offset.speed);
	}

	[Fact]
	public void PooledEffectsGoBackToThePoolWhenTheyEndAndComeOutAgain()
	{
		var pool = new GameObject("pool").AddComponent<ObjectPool>();
		var ghost = new GameObject("ghost");
		Place<AfterImageUni2D>(ghost, "sprite", ghost.AddComponent<SpriteRenderer>());
		// GetGameObject makes a pooled instance of ghost. StartUp fades its after-image over 0.5 s
		// and then deactivates it at alpha 0.
		var after = ObjectPool.GetGameObject(ghost, Vector3.zero).GetComponent<AfterImageUni2D>();
		after.StartUp(new Vector3(1f, 2f, 0f), 0.5f);
		PlayerLoop.Run(0.25f);
		Assert.InRange(after.AfterImage.color.a, 0.4f, 0.6f);
		PlayerLoop.Run(0.5f);
		Assert.False(after.gameObject.activeSelf);
		Assert.Equal(0f, after.AfterImage.color.a);
		// Asking the pool again for the same prefab returns the deactivated instance, active
		// again, rather than a new one.
		Assert.Same(after.gameObject, ObjectPool.GetGameObject(ghost, Vector3.zero));
		Assert.True(after.gameObject.activeSelf);
		var burst = new GameObject("burst");
		Place<AnimationCompleted2D>(burst, "anima", new[] { burst.AddComponent<tk2dSpriteAnimator>() });
		var effect = ObjectPool.GetGameObject(burst).GetComponent<AnimationCompleted2D>();
		bool burst_ended = false;
		// Completing the tk2d animation runs the callback and deactivates the effect.
		effect.StartUp(pool.transform, new Vector3(3f, 0f, 0f), () => burst_ended = true);
		Assert.True(effect.anima[0].Playing);
		effect.anima[0].Complete();
		Assert.True(burst_ended);
		Assert.False(effect.gameObject.activeSelf);
		var tap = new GameObject("tap");
		tap.AddComponent<AnimatorCompleted2DToPool>().anima = tap.AddComponent<Animator>();
		var pop = ObjectPool.GetGameObject(tap).GetComponent<AnimatorCompleted2DToPool>();
		bool tap_ended = false;
		pop.StartUp(new Vector3(0f, 5f, 0f), () => tap_ended = true);
		// StartUp plays the "タップ爆発" state. The AnimationCompleted message then runs the callback
		// and deactivates the object.
		Assert.True(pop.anima.GetCurrentAnimatorStateInfo(0).IsName("タップ爆発"));
		pop.SendMessage("AnimationCompleted");
		Assert.True(tap_ended);
		Assert.False(pop.gameObject.activeSelf);
	}

	[Fact]
	public void PopupDamageGenFloatsItsCharactersUpAndHandsThemBack()
	{
		new GameObject("pool").AddComponent<ObjectPool>();
		var digit = new GameObject("digit");
		var label = digit.AddComponent<UILabel>();
		label.width = 20;
		Place<NumberTextScript>(digit, "label", label);
		var gen = Place<PopupDamageGen>(new GameObject("popup"), "textobj", digit);
		// Popup gives each character of "42" its own NumberTextScript, in order, with the first at
		// the given x of 10 and the next at 20.
		gen.Popup(new Vector2(10f, 0f), "42");
		PlayerLoop.Run(0.1f);
		var texts = gen.GetComponentsInChildren<NumberTextScript>();
		Assert.Equal(new[] { "4", "2" }, new[] { texts[0].Text, texts[1].Text });
		Assert.Equal(new Vector3(10f, 0f, 0f), texts[0].LocalPosition);
		Assert.Equal(new Vector3(20f, 0f, 0f), texts[1].LocalPosition);
		// After OnAnimationFinish, the characters are expected to rise past y 100 within a second
		// and then either deactivate or fade to alpha 0.05 or less.
		foreach (var text in texts) text.SendMessage("OnAnimationFinish");
		PlayerLoop.Run(1f);
		Assert.True(texts[0].LocalPosition.y > 100f);
		Assert.All(texts, text => Assert.False(text.gameObject.activeSelf || text.Alpha > 0.05f));
	}

	[Fact]
	public void ObjectLinerReachesItsTargetAndFiresItsEvent()
	{
		var target = new GameObject("target");
		target.transform.position = new Vector3(4f, 2f, 0f);
		var mover = new GameObject("mover");
		var events = mover.AddComponent<AddEventDelegate>();
		// The dropped delegate is added and then removed, so only the first listener fires and
		// removed stays 0.
		int fired = 0, removed = 0;
		events.AddEvent(() => fired++);
		UnityEngine.Events.UnityAction dropped = () => removed++;
		events.AddEvent(dropped);
		events.RemoveEvent(dropped);
		// With a time of 1, the mover goes in a straight line and is halfway (x 2 of 4) at 0.5 s.
		// The event fires once, on arrival, and the liner disables itself.
		var liner = Place<ObjectLiner>(mover, "target_obj", target.transform, "time", 1f);
		PlayerLoop.Run(0.5f);
		Assert.InRange(mover.transform.position.x, 1.9f, 2.1f);
		Assert.Equal(0, fired);
		PlayerLoop.Run(0.6f);
		Assert.Equal(target.transform.position, mover.transform.position);
		Assert.Equal(new[] { 1, 0 }, new[] { fired, removed });
		Assert.False(liner.enabled);
		// with no time it snaps to its target and still fires its event
		var snapper = new GameObject("snapper");
		snapper.AddComponent<AddEventDelegate>().AddEvent(() => fired++);
		// time is left at its default, so the snap and the event both happen inside Place, before
		// any frame runs.
		Place<ObjectLiner>(snapper, "target_obj", target.transform);
		Assert.Equal(target.transform.position, snapper.transform.position);
		Assert.Equal(2, fired);
	}

	/// <summary>
	/// Receives the messages CollisionBase forwards under these method names, spelled as they
	/// stand. Each records the other object's name.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public List<string> got = new List<string>();
		void CollisonEnterReceiver(Collision c) { got.Add("enter " + c.gameObject.name); }
		void TriggerEnterReceiver(Collider c) { got.Add("trigger " + c.name); }
		void TriggerExitReceiver2D(Collider2D c) { got.Add("exit2D " + c.name); }
	}

	[Fact]
	public void CollisionBaseForwardsTheCallbacksItIsSetFor()
	{
		var receiver = new GameObject("door").AddComponent<Receiver>();
		var body = new GameObject("body").AddComponent<CollisionBase>();
		body.衝突送信先オブジェクト = receiver.transform;
		var ball = new GameObject("ball");
		// With default settings, a 3D collision enter is forwarded and a 3D trigger enter is not.
		body.SendMessage("OnCollisionEnter", new Collision { gameObject = ball });
		body.SendMessage("OnTriggerEnter", ball.AddComponent<Collider>());
		// After the switch to 2D triggers with Enter and Exit, the 2D trigger exit is forwarded
		// and a 3D collision enter is not, which leaves exactly two entries.
		body.衝突検出次元 = CollisionBase.Dimension.Unity2D;
		body.衝突種類 = CollisionBase.Type.トリガー;
		body.衝突検出 = CollisionBase.CollideType.Enter | CollisionBase.CollideType.Exit;
		body.SendMessage("OnTriggerExit2D", ball.AddComponent<BoxCollider2D>());
		body.SendMessage("OnCollisionEnter", new Collision { gameObject = ball });
		Assert.Equal(new[] { "enter ball", "exit2D ball" }, receiver.got);
	}

	[Fact]
	public void RepeatButtonRepeatsWhileHeldAndUIButtonActiveShowsAndHides()
	{
		int presses = 0;
		var button = new GameObject("up");
		EventDelegate.Add(button.AddComponent<UIEventTrigger>().onPress, () => presses++);
		button.AddComponent<RepeatButton>();
		// Holding the button for 0.9 s is expected to fire the press handler 4 times, and no more
		// fire after release.
		button.SendMessage("OnPress", true);
		PlayerLoop.Run(0.9f);
		Assert.Equal(4, presses);
		button.SendMessage("OnPress", false);
		PlayerLoop.Run(1f);
		Assert.Equal(4, presses);
		var lock_button = new GameObject("lock");
		var toggler = button.AddComponent<UIButtonActive>();
		// InActive and Active set the given object's active flag.
		toggler.InActive(lock_button);
		Assert.False(lock_button.activeSelf);
		toggler.Active(lock_button);
		Assert.True(lock_button.activeSelf);
	}

	[Fact]
	public void SortingLayerAndAnimatorAutoLayerApplyTheirSettings()
	{
		var lamp = new GameObject("lamp");
		var renderer = lamp.AddComponent<SpriteRenderer>();
		// SortingLayer applies its layer name and order when it wakes, and the OrderInLayer
		// property writes to the renderer at once.
		var sorting = Place<SortingLayer>(lamp, "layerName", "Front", "orderInLayer", 3);
		Assert.Equal("Front", renderer.sortingLayerName);
		Assert.Equal(3, renderer.sortingOrder);
		sorting.OrderInLayer = 5;
		Assert.Equal(5, renderer.sortingOrder);
		var animator = lamp.AddComponent<Animator>();
		// AnimatorAutoLayer is expected to play its state once a frame has run.
		Place<AnimatorAutoLayer>(lamp, "animator", animator, "state", "Idle");
		PlayerLoop.Step();
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
	}

	[Fact]
	public void WebViewsSitOverTheirWidgetAndShowTheirPage()
	{
		var camera = new GameObject("UICamera");
		camera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
		camera.AddComponent<UICamera>();
		var panel = new GameObject("panel");
		var frame = Child<UISprite>("frame", panel.transform);
		frame.width = 200;
		frame.height = 100;
		frame.transform.position = new Vector3(0f, -200f, 0f);
		var background = new GameObject("bg");
		background.SetActive(false);
		var view = Place<NGUIWebview>(panel, "accessurl", "http://example.test/hint.php", "bgcoll", background);
		view.getdatas.Add(new NGUIWebview.GetDataObj(new PririVan.GetData("stage", 3)));
		// Show before Init is expected to do nothing, so the background stays inactive.
		view.Show();
		Assert.False(background.activeSelf);
		view.Init();
		var page = panel.GetComponent<WebViewObject>();
		// Init builds the URL from accessurl, then the os and aid pairs, then each getdata pair
		// (stage=3 here).
		Assert.Equal("http://example.test/hint.php?os=android&aid=ANDROID_APP_ID&stage=3", page.Url);
		// With a one-unit-a-pixel camera, the 200x100 frame centred at (0, -200) leaves 320 - 100
		// = 220 on the left and right, 568 + 200 - 50 = 718 on top and 568 - 200 - 50 = 318 below.
		Assert.Equal(new[] { 220, 718, 220, 318 }, new[] { page.MarginLeft, page.MarginTop, page.MarginRight, page.MarginBottom });
		view.Show();
		Assert.True(page.IsVisible && background.activeSelf);
		view.Hide();
		Assert.False(page.IsVisible || background.activeSelf);
		var canvas = new GameObject("canvas").AddComponent<Canvas>();
		var rect = Child<RectTransform>("web", canvas);
		rect.sizeDelta = new Vector2(200f, 100f);
		rect.position = new Vector3(320f, 300f, 0f);
		var ugui = Place<UGUIWebView>(rect.gameObject, "url", "http://example.test/page");
		var uni = rect.GetComponent<UniWebView>();
		// The rect centred at screen point (320, 300) with size 200x100 leaves 220 on the left and
		// right, 300 - 50 = 250 below and 1136 - 350 = 786 on top.
		Assert.Equal(new[] { 786, 220, 250, 220 }, new[] { uni.insets.top, uni.insets.left, uni.insets.bottom, uni.insets.right });
		bool loaded = false;
		ugui.OnLoadCompleted = (success, error) => loaded = success;
		// Load runs OnLoadCompleted, with success true, before it returns.
		ugui.Load();
		Assert.True(loaded);
		Assert.Equal("http://example.test/page", uni.url);
		ugui.Show();
		Assert.True(uni.IsVisible);
		ugui.Reload("http://example.test/other");
		Assert.Equal("http://example.test/other", uni.url);
		// Destroying the UGUIWebView hides its UniWebView once a frame has run.
		UnityEngine.Object.Destroy(ugui);
		PlayerLoop.Step();
		Assert.False(uni.IsVisible);
	}

	[Fact]
	public void SceneMergeRegistersTheScenesItLoadsAdditively()
	{
		PlayerLoop.SceneBuilder = name => new GameObject(name);
		var data = ScriptableObject.CreateInstance<SceneData>();
		// Each scene is listed in SceneData with a true flag, and SceneMerge loads the ones named
		// in loadscenes.
		foreach (var name in new[] { "Title", "Stage03", "Stage04" }) data.SceneInfos.Add(new SceneData.SceneInfo(name, true));
		var merge = Place<SceneMerge>(new GameObject("merge"), "scenedata", data);
		merge.loadscenes.AddRange(new[] { "Title", "Stage03" });
		// Title already open before another scene: it is unloaded and loaded once
		SceneManager.LoadScene("Title", LoadSceneMode.Additive);
		SceneManager.LoadScene("Stage05", LoadSceneMode.Additive);
		PlayerLoop.Step();
		SceneMerge.LoadScenes();
		PlayerLoop.Run(0.5f);
		Assert.Empty(PlayerLoop.Exceptions);
		// Counting the loaded scenes named Title checks that it was not loaded again beside the
		// copy already open.
		Assert.Equal(1, Enumerable.Range(0, SceneManager.sceneCount).Count(i => SceneManager.GetSceneAt(i).name == "Title"));
		Assert.Equal("Title", SceneMerge.GetScene("Title").name);
		Assert.Equal("Stage03", SceneMerge.GetSceneRootObject("Stage03")[0].name);
		Assert.Equal(2, SceneMerge.StageSceneCount());
		SceneManager.SetActiveScene(SceneMerge.GetScene("Stage03"));
		Assert.Equal(3, SceneMerge.GetActiveSceneID());
		// With Stage03 active, the next stage name is the entry after it in SceneData.
		Assert.Equal("Stage04", SceneMerge.NextStageSceneName());
	}

	[Fact]
	public void PointManagerKeepsTheBalanceAndSystemTimeCountsOn()
	{
		var points = new GameObject("points").AddComponent<PointManager>();
		points.InitPoint();
		points.Change(-3);
		// The expected 7 after Change(-3) means InitPoint leaves a balance of 10 stored under
		// "Point".
		Assert.Equal(7, PlayerPrefs.GetInt("Point"));
		double before = SystemTime.timeSinceLaunch;
		Thread.Sleep(50);
		// The window of 0.04 to 5 s allows for timer granularity and a slow wake after the 50 ms
		// sleep.
		Assert.InRange(SystemTime.timeSinceLaunch - before, 0.04, 5.0);
	}

	[Fact]
	public void HelpersThePuzzlesAndScreensRestOn()
	{
		// ListEqual compares element by element, in order and by length, so the same values in
		// another order, or one short, are unequal.
		Assert.True(new List<int> { 6, 5, 4, 1 }.ListEqual(new List<int> { 6, 5, 4, 1 }));
		Assert.False(new List<int> { 6, 5, 1, 4 }.ListEqual(new List<int> { 6, 5, 4, 1 }));
		Assert.False(new List<int> { 6, 5, 4 }.ListEqual(new List<int> { 6, 5, 4, 1 }));
		// MultipleContains is true if the string holds any one of the separators given.
		Assert.True("12 34".MultipleContains(",", " "));
		Assert.False("1234".MultipleContains(",", " "));
		var root = new GameObject("root").transform;
		Child<Transform>("grandchild", Child<Transform>("child", root));
		Child<Transform>("other", root);
		// Only direct children are returned, in child order; the grandchild under child is left
		// out.
		Assert.Equal(new[] { "child", "other" }, root.GetChildrenWithoutGrandchildren<Transform>().ConvertAll(t => t.name));
		var label = new GameObject("label").AddComponent<UILabel>();
		label.SetColor(Color.red, 0.5f);
		Assert.Equal(new Color(1f, 0f, 0f, 0.5f), label.color);
		var v = Vector3.one;
		// v is a local struct, so SetX and SetY can change it only if the extensions take it by
		// reference; z is expected to stay 1. The same holds for the Color calls below.
		v.SetX(3f);
		v.SetY(4f);
		Assert.Equal(new Vector3(3f, 4f, 1f), v);
		var c = Color.white;
		c.SetColor(0.25f);
		Assert.Equal(0.25f, c.a);
		c.SetColor(Color.red);
		Assert.Equal(Color.red, c);
		// a fade-in ends shown, a fade-out hidden
		var sprite = new GameObject("sprite").AddComponent<SpriteRenderer>();
		var widget = new GameObject("widget").AddComponent<UISprite>();
		// The label serves only as the host for these coroutines.
		label.StartCoroutine(PublicMethod.AlphaLerp(sprite, 0.25f, true));
		label.StartCoroutine(PublicMethod.AlphaLerp(widget, 0.25f, true));
		PlayerLoop.Run(0.5f);
		Assert.True(sprite.gameObject.activeSelf && widget.gameObject.activeSelf);
		Assert.Equal(1f, sprite.color.a);
		label.StartCoroutine(PublicMethod.AlphaLerp(sprite, 0.25f, false));
		PlayerLoop.Run(0.5f);
		Assert.False(sprite.gameObject.activeSelf);
		// Converting a string to the encoding it is already in is expected to return it unchanged.
		Assert.Equal("謎解き脱出", PublicMethod.ConvertEncoding("謎解き脱出", System.Text.Encoding.UTF8));
		// a dot-decimal setting on a device whose locale writes a comma
		var xml = new System.Xml.XmlDocument();
		xml.LoadXml("<settings><tool_top>1.5</tool_top></settings>");
		var culture = Thread.CurrentThread.CurrentCulture;
		// de-DE writes decimals with a comma, so a culture-dependent parse would not read "1.5" as
		// 1.5. SingleParse must therefore parse without regard to culture, and the finally
		// restores the thread's culture for later tests.
		Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { Assert.Equal(1.5f, xml.SingleParse("settings/tool_top")); }
		finally { Thread.CurrentThread.CurrentCulture = culture; }
	}
}
