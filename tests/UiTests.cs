/*
 * Tests three UI behaviours: scrolling text with colour and wait tags on objects built in code, a
 * fade between two colours, and toolbar offsets read from saved settings in a loaded scene. Time
 * is advanced with PlayerLoop.Run, so each check lands at a known moment of a running coroutine.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UiTests : Play
{
	[Fact]
	public void UiTextScrollsColourTagsWholeAndWaitsOnWaitTags()
	{
		var go = new GameObject("text");
		var label = go.AddComponent<UILabel>();
		var text = go.AddComponent<UI_Text>();
		// Only the word door gets the colour tag, wrapped as [ff0000]door[-]. The [w0.5] tag on
		// now is never shown, but it pauses the scroll before that word.
		var line = new TextParameter { text = "open the door now" };
		line.tags.Add(new TextParameter.TextTag { target = "door/the door", tag_code = "[ff0000]" });
		line.tags.Add(new TextParameter.TextTag { target = "now", tag_code = "[w0.5]" });
		var ev = new TextEvent { parameters = new List<TextParameter> { line } };

		text.StartCoroutine(text.TextScrollShow(label, ev, 0));
		// Half a second in, the text has stopped before "now" and is not completed, and two more
		// seconds finish it.
		PlayerLoop.Run(0.5f);
		Assert.StartsWith("open the [ff0000]door[-] ", label.text);
		Assert.False(text.text_completed);
		PlayerLoop.Run(2f);
		Assert.Equal("open the [ff0000]door[-] now", label.text);
		Assert.True(text.text_completed);

		// Skipping text that is already shown gives the same string at once, with no time run.
		text.TextSkipShow(label, ev, 0);
		Assert.Equal("open the [ff0000]door[-] now", label.text);

		// a '[' with no ']' after it on its line is shown as it is (a run of a second at most)
		text.StartCoroutine(text.TextScrollShow(label, new TextEvent { parameters = new List<TextParameter> { new TextParameter { text = "5 [x\n]" } } }, 0));
		// The run is done on a worker task and given ten seconds, so a hang on the unclosed '['
		// fails the test instead of blocking it.
		Assert.True(System.Threading.Tasks.Task.Run(() => PlayerLoop.Run(1f)).Wait(10000));
		Assert.Equal("5 [x\n]", label.text);
	}

	[Fact]
	public void UiFadeReachesItsEndColourAfterItsTime()
	{
		var curtain = new GameObject("curtain");
		var sprite = curtain.AddComponent<UISprite>();
		var image = curtain.AddComponent<ImageFade>();
		image.start_color = Color.black;
		image.end_color = new Color(0f, 0f, 0f, 0f);
		var fade = new GameObject("fade").AddComponent<UI_Fade>();
		fade.image = image;

		// Fading alpha from 1 to 0 over one second gives an alpha between 0.4 and 0.6 half a
		// second in, and exactly 0 after 1.1 s. FadeOut then brings it back to 1.
		fade.StartCoroutine(fade.FadeIn(1f));
		PlayerLoop.Run(0.5f);
		Assert.InRange(sprite.color.a, 0.4f, 0.6f);
		PlayerLoop.Run(0.6f);
		Assert.Equal(0f, sprite.color.a);
		fade.StartCoroutine(fade.FadeOut(1f));
		PlayerLoop.Run(1.1f);
		Assert.Equal(1f, sprite.color.a);
	}

	[Fact]
	public void ToolbarTakesTheOffsetsTheSettingsStore()
	{
		// The offsets are saved before the scene loads so the toolbar reads them when it starts. A
		// top of 40 becomes an absolute top anchor of -40, while a bottom of 60 stays 60.
		PlayerPrefs.SetFloat("tool_top", 40f);
		PlayerPrefs.SetFloat("tool_bottom", 60f);
		Load("Stage03");
		var tool = Object.FindObjectOfType<UI_Toolbar>();
		Assert.Equal(-40, tool.top.obj.GetComponent<UI2DSprite>().topAnchor.absolute);
		Assert.Equal(60, tool.bottom.obj.GetComponent<UI2DSprite>().bottomAnchor.absolute);
	}
}
