/*
 * Checks the game's small reusable scripts one at a time, on objects built with Scenes and Make:
 * sprite and GUITexture digit displays, timers, screen-edge placement, touch buttons, fading
 * effects and two debug aids. Each test builds only the objects a script needs, steps the Host,
 * then reads positions, colours, sprite names or the messages a Spy recorded.
 */
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using Xunit;
using static H;

public class PartsTests
{
	/// <summary>
	/// Returns an object's direct children in transform order.
	/// </summary>
	static GameObject[] Kids(Component c) => c.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();

	[Fact]
	public void NumberDisplaysDrawDigitsAndTimes()
	{
		Fresh();
		var row = Scenes.Digits("row", null, 2, 1);
		row.layer = 5;
		row.GetComponent<SpriteRenderer>().sortingOrder = 7;
		row.GetComponent<SpriteRenderer>().color = Color.red;
		var digits = row.GetComponent<SpriteDigitDisplay>();
		digits.alignCenter = true;
		digits.drawSpriteDigits("123");
		var kids = Kids(digits);
		// Centred digits sit 0.5 apart around 0, so "123" lands at -0.5, 0 and 0.5; each child
		// copies the row's sorting order, colour and layer.
		Assert.Equal(new[] { -0.5f, 0, 0.5f }, kids.Select(k => k.transform.localPosition.x));
		Assert.All(kids, k => Assert.Equal((7, Color.red, 5), (k.GetComponent<SpriteRenderer>().sortingOrder, k.GetComponent<SpriteRenderer>().color, k.layer)));
		Assert.Equal("123", Scenes.Shown(row));
		// Redrawing with fewer digits replaces the old ones once a frame has passed, and
		// clearDigits leaves no children.
		digits.drawSpriteDigits("4");
		Host.Step();
		Assert.Equal("4", Scenes.Shown(row));
		digits.clearDigits();
		Host.Step();
		Assert.Empty(Kids(digits));

		var prefab = Host.Prefab("digitTexture");
		prefab.Add<GUITexture>();
		var textures = Enumerable.Range(0, 10).Select(i => new Texture2D { name = "t" + i }).ToArray();
		var display = Scenes.Obj("display", null, 0.5f, 0.5f).Add<DigitTextureDisplay>(d => { d.digitTexture = prefab.GetComponent<GUITexture>(); d.digit0 = textures[0]; d.digit3 = textures[3]; d.digit5 = textures[5]; });
		display.transform.localScale = new Vector3(0, 0, 1);
		display.gameObject.Add<GUITexture>(g => g.pixelInset = new Rect(10, 0, 20, 30));
		display.drawDigits("305");
		var insets = Kids(display).Select(k => k.GetComponent<GUITexture>());
		// Each digit's inset starts one 20-pixel width after the last, from the display's own x of
		// 10: 10, 30, 50. Textures are picked by digit value, so "305" gives t3, t0, t5.
		Assert.Equal(new[] { 10f, 30f, 50f }, insets.Select(g => g.pixelInset.x));
		Assert.Equal(new[] { "t3", "t0", "t5" }, insets.Select(g => g.texture.name));
		// With the display at the screen centre (512, 384), the point 35 right and 15 up falls
		// only in the second inset, which spans x 30 to 50.
		Assert.Equal(new[] { false, true, false }, insets.Select(g => g.HitTest(new Vector3(512 + 35, 384 + 15, 0))));

		var seconds = Scenes.Digits("seconds", null, 0, 0);
		var minutes = Scenes.Digits("minutes", null, 0, 0);
		// 125 seconds split into 2 minutes and "05", with the seconds padded to two digits.
		minutes.Add<upgradeTime_Draw>(u => u.secondsObj = seconds).drawTime(125);
		Assert.Equal(("2", "05"), (Scenes.Shown(minutes), Scenes.Shown(seconds)));

		var spy = Scenes.Obj("Managers").Add<Spy>();
		var clock = Scenes.Digits("clock", null, 0, 0).Add<time_Digits>(t => t.secondsObj = seconds);
		// A level time of 65 s shows 1:05 and counts down to 03 after 2 more seconds; stopTimer
		// sends Managers leftItems with the 63 seconds left.
		clock.getLvlTime(65);
		Host.Step(3);
		Assert.Equal(("1", "05"), (Scenes.Shown(clock.gameObject), Scenes.Shown(seconds)));
		Host.Run(2);
		Assert.Equal("03", Scenes.Shown(seconds));
		clock.stopTimer();
		Assert.Equal("leftItems 63", spy.got.Single());
	}

	[Fact]
	public void PartsTakeTheirPlaceAtTheScreensEdges()
	{
		Game();
		var pause = Scenes.Obj("p").Add<buttons_Pos>(b => { b.thisIsPerkStop = true; b.setCamGUI = true; });
		var start = Scenes.Obj("s").Add<sSTART_Pos>(s => { s.Bottom_Right = true; s.deltaX = -1; s.cam = C<Camera>("CameraGUI"); });
		var exit = Scenes.Obj("e").Add<exit_Position>(e => e.exitTop = true);
		var point = Scenes.Obj("i", null, 0, 0.2f, 0).Add<instPoint_Position1>(i => i.point3 = true);
		Host.Step();
		var near = new Near();
		// Each placement script moves its object according to its edge flags; coordinates are
		// compared to three decimals with Near.
		Assert.Equal((106.657f, 5 - 5.67f, -9.6f), (pause.transform.position.x, pause.transform.position.y, pause.transform.position.z), near);
		Assert.Equal((105.667f, -5f, -9.6f), (start.transform.position.x, start.transform.position.y, start.transform.position.z), near);
		Assert.Equal(11.5f, exit.transform.position.z, 3);
		Assert.Equal((13.833f, 0.2f, -13.833f), (point.transform.position.x, point.transform.position.y, point.transform.position.z), near);
	}

	[Fact]
	public void TouchScriptsTurnAPressAndReleaseIntoTouch()
	{
		Fresh("sSTART");
		var button = Scenes.Button("b", null, -4, 3);
		var spy = button.Add<Spy>();
		var highlight = Scenes.Button("h", null, 4, -3);
		Object.Destroy(highlight.GetComponent<touchSprite>());
		highlight.Add<touchSprite_PH>();
		highlight.Add<Spy>();
		Host.Step();
		// A touchSprite button greys while pressed and sends touch on release. After that, a press
		// that moves away before release, a tap elsewhere, or a tap while unavailable sends
		// nothing more, and being unavailable dims it to alpha 0.2.
		var at = Host.ScreenPoint(button.transform.position);
		Host.Touch(at, TouchPhase.Began); Host.Step();
		Assert.Equal(Color.gray, button.GetComponent<SpriteRenderer>().color);
		Host.Touch(at, TouchPhase.Ended); Host.Step();
		Assert.Equal(("touch", Color.white), (spy.got.Single(), button.GetComponent<SpriteRenderer>().color));
		Host.Touch(at, TouchPhase.Began); Host.Step();
		Host.Touch(new Vector2(900, 100), TouchPhase.Moved); Host.Step();
		Host.Touch(at, TouchPhase.Ended); Host.Step();
		Host.Tap(new Vector2(900, 700));
		Assert.Single(spy.got);
		button.SendMessage("setFlagIsUnavailable", true);
		Host.Tap(at);
		Assert.Equal((1, 0.2f), (spy.got.Count, button.GetComponent<SpriteRenderer>().color.a));

		at = Host.ScreenPoint(highlight.transform.position);
		// touchSprite_PH shows its sprite while pressed and still sends touch when the touch is
		// canceled.
		Host.Touch(at, TouchPhase.Began); Host.Step();
		Assert.True(highlight.GetComponent<SpriteRenderer>().enabled);
		Host.Touch(at, TouchPhase.Canceled); Host.Step();
		Assert.Equal((false, "touch"), (highlight.GetComponent<SpriteRenderer>().enabled, highlight.GetComponent<Spy>().got.Single()));

		var gui = Scenes.Obj("g", null, 0.5f, 0.5f).Add<GUITexture>(g => g.pixelInset = new Rect(-50, -50, 100, 100));
		gui.gameObject.Add<touchButton>();
		var guiSpy = gui.gameObject.Add<Spy>();
		Host.Step();
		// (520, 390) lies inside the 100-pixel square centred on the screen, so the GUITexture
		// greys and later sends touch; the tap at (100, 100) lies outside it.
		Host.Touch(new Vector2(520, 390), TouchPhase.Began); Host.Step();
		Assert.Equal(Color.gray, gui.color);
		Host.Touch(new Vector2(520, 390), TouchPhase.Ended); Host.Step();
		Host.Tap(new Vector2(100, 100));
		Assert.Equal("touch", guiSpy.got.Single());
	}

	[Fact]
	public void EffectsFadeAndGo()
	{
		Fresh();
		var music = Scenes.Obj("music").Add<AudioSource>();
		music.gameObject.Add<musicBG_FadeOut>();
		var explosion = Scenes.Obj("explosion").Add<ParticleSystem>();
		var sparks = Scenes.Obj("sparks", explosion.gameObject).Add<ParticleSystem>();
		explosion.gameObject.Add<explosionPerk>();
		var tutorial = Scenes.Obj("tutorial").Add<SpriteRenderer>();
		tutorial.gameObject.Add<tutorial_Perk>();
		var loading = Scenes.Obj("loading").Add<show_Loading>(s => s.loading = Host.Prefab("Loading"));
		Host.Step();
		explosion.SendMessage("fadeOutExplosion");
		loading.showLoading();
		Assert.Equal(1, Count("Loading(Clone)"));
		// After 1 s the music is down to 0.7 volume, the explosion and its child particles have
		// stopped, and the perk tutorial has risen and faded.
		Host.Run(1);
		Assert.Equal(0.7f, music.volume, 2);
		Assert.False(explosion.isPlaying || sparks.isPlaying);
		Assert.True(tutorial.transform.position.y > 0.9f && tutorial.color.a < 1);
		Host.Run(2.5f);
		// The music object is gone by 3.5 s, the explosion by 5.5 s, and the tutorial only after
		// 18.5 s.
		Assert.False(music);
		Assert.True(explosion);
		Host.Run(2);
		Assert.False(explosion);
		Assert.True(tutorial);
		Host.Run(13);
		Assert.False(tutorial);
	}

	[Fact]
	public void DebugAidsShowFrameRateAndTraceTheMouse()
	{
		Fresh("sSTART");
		var text = Scenes.Obj("fps").Add<GUIText>();
		text.gameObject.Add<fps>();
		var plain = Make<fps>();
		Host.Run(0.6f);
		// fps shows 60.00 in its GUIText after 0.6 s, and disables itself on an object without
		// one.
		Assert.Equal(("60.00", false), (text.text, plain.enabled));

		var line = Make<drawLineMouse>().GetComponent<LineRenderer>();
		Host.Mouse(new Vector3(0, 0, 0), down: true);
		Host.Step();
		for (int i = 1; i <= 20; i++) { Host.Mouse(new Vector3(20 * i, 0, 0)); Host.Step(); }
		// After 20 mouse moves of 20 pixels the line holds 3 points, 0.2 wide, the oldest at
		// screen x 120; releasing the button clears it.
		Assert.Equal(3, line.positionCount);
		Assert.Equal(0.2f, line.startWidth);
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(120, 0, 10)).x, line.GetPosition(0).x, 3);
		Host.Mouse(new Vector3(0, 0, 0), up: true);
		Host.Step(2);
		Assert.Equal(0, line.positionCount);
	}
}
