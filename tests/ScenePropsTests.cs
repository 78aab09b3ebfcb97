/*
 * Exercises small scene components, each built inactive so its fields are set before it wakes,
 * then run for a counted number of frames. The timing checks assume frames of 1/60 s. A fader's
 * progress is read as alpha, strength or fill after a known number of frames. Components that
 * react to messages or cutscenes, such as the alarm, signature, smoke, screen effects and the
 * phone's fade, are driven through Send or by running their action lists.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScenePropsTests
{
	// A scene object whose components get their inspector values before it wakes.
	static GameObject Prop(string name, params System.Type[] types)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.SetActive(false);
		foreach (System.Type t in types) go.AddComponent(t);
		return go;
	}

	[Fact]
	public void CanvasFaderFadesTheGroupOverFrames()
	{
		TestGame.Start();
		CanvasFader fader = new GameObject("Panel").AddComponent<CanvasFader>();
		CanvasGroup group = fader.GetComponent<CanvasGroup>();
		fader.FadeTime = 0.5f;
		group.alpha = 0;

		// With FadeTime 0.5, 15 frames is 0.25 s, which is halfway, so alpha is near 0.5. After 35
		// frames it is 1 and the coroutine field has been cleared.
		fader.FadeIn();
		TestGame.Frames(15);
		Assert.InRange(group.alpha, 0.4f, 0.6f);
		TestGame.Frames(20);
		Assert.Equal(1, group.alpha);
		Assert.Null(fader.fadeRoutine);

		// A one-second fade stopped after 30 frames sits near 0.5. Disabling the object stops it,
		// so alpha holds through the next 30 frames.
		fader.FadeOut(1);
		TestGame.Frames(30);
		fader.gameObject.SetActive(false);
		float half = group.alpha;
		TestGame.Frames(30);
		Assert.InRange(half, 0.4f, 0.6f);
		Assert.Equal(half, group.alpha);

		fader.gameObject.SetActive(true);
		// After reactivation the fade has to be started again; 25 frames later alpha is close to
		// zero but not at it.
		fader.FadeOut();
		TestGame.Frames(25);
		Assert.InRange(group.alpha, 0.01f, 0.15f);
	}

	[Fact]
	public void AnImageFadeGoesOnFromItsCurrentAlpha()
	{
		TestGame.Start();
		ImageFader fader = new GameObject("Flash").AddComponent<ImageFader>();
		fader.image = fader.gameObject.AddComponent<Image>();
		fader.SetAlpha(0.5f);
		// The fade carries on from the alpha already set, at one unit per second: 0.5 + 0.25 after
		// 15 frames gives 0.75, and it then stops at 1.
		fader.Fade(FadeType.fadeIn, 1f, false);
		TestGame.Frames(15);
		Assert.InRange(fader.GetAlpha(), 0.7f, 0.8f);
		TestGame.Frames(30);
		Assert.Equal(1f, fader.GetAlpha());

		fader.SetAlpha(0.5f);
		// Going down from 0.5, 15 frames bring it to 0.25, and it stops at 0.
		fader.Fade(FadeType.fadeOut, 1f, false);
		TestGame.Frames(15);
		Assert.InRange(fader.GetAlpha(), 0.2f, 0.3f);
		TestGame.Frames(30);
		Assert.Equal(0f, fader.GetAlpha());
	}

	[Fact]
	public void PhoneRingsInTurnsAndKeepsItsPhaseThroughASave()
	{
		TestGame.Start().GetComponent<Notebook>().enabled = false;
		GameObject phone = Prop("Phone", typeof(Text), typeof(AC.Sound));
		PhoneRing ring = phone.AddComponent<PhoneRing>();
		ring.RingText = "Ring!";
		// With fClock 0.5 and playOnStart, text and sound are on in the first frame, off by frame
		// 41 and on again by frame 71.
		ring.fClock = 0.5f;
		ring.playOnStart = true;
		phone.SetActive(true);
		Text text = phone.GetComponent<Text>();
		// Global 32 holds the ring timer, which the save has to preserve.
		GVar timer = GlobalVariables.GetVariable(32);

		TestGame.Frames(1);
		Assert.True(text.enabled);
		Assert.Equal("Ring!", text.text);
		Assert.True(phone.GetComponent<AC.Sound>().IsPlaying());
		TestGame.Frames(40);
		Assert.False(text.enabled);
		TestGame.Frames(30);
		Assert.True(text.enabled);

		SaveSystem.SaveNewGame(false, "", null);
		float saved = timer.floatVal;
		// The timer phase at save time lies between 0.1 and 0.5, and the load ten frames later
		// must put it back.
		Assert.InRange(saved, 0.1f, 0.5f);
		TestGame.Frames(10);
		SaveSystem.LoadGame(0);
		TestGame.Frames(1);
		Assert.Equal(saved, timer.floatVal, 3);

		// The ring fades out over a second while the scene-change cutscene runs.
		ActionPlayAnim fade = ScriptableObject.CreateInstance<ActionPlayAnim>();
		fade.spriteAnimator = new GameObject("Fade").AddComponent<PowerTools.SpriteAnim>();
		fade.clip = new AnimationClip { length = 2f };
		ring.sceneChange = ScriptableObject.CreateInstance<ActionListAsset>();
		ring.sceneChange.actions.Add(fade);
		TestGame.Frames(30);
		// Until the cutscene runs, the sound stays at full volume.
		Assert.Equal(1, phone.GetComponent<AC.Sound>().relativeVolume);
		ring.sceneChange.Interact();
		TestGame.Frames(30);
		Assert.InRange(phone.GetComponent<AC.Sound>().relativeVolume, 0.45f, 0.55f);
	}

	[Fact]
	public void SmallPropsKeepTheirRules()
	{
		TestGame.Start();
		GameObject spinner = Prop("Spinner");
		spinner.transform.position = new Vector3(5, 2, 0);
		// Two animated children and a glow child that the spinner positions.
		Transform a = TestGame.Child(spinner, "A", typeof(PowerTools.SpriteAnim)).transform, b = TestGame.Child(spinner, "B", typeof(PowerTools.SpriteAnim)).transform;
		Transform glow = TestGame.Child(spinner, "Glow").transform;
		spinner.AddComponent<SmokyLightsSpinner>();
		GameObject fog = Prop("Fog", typeof(SpriteRenderer), typeof(SpriteAlphaFade));
		RandomSpriteProperties rock = Prop("Rock", typeof(SpriteRenderer)).AddComponent<RandomSpriteProperties>();
		// Scale and transparency are both randomized within the ranges set next.
		rock.randomizeScale = rock.randomizeTransparency = true;
		rock.minScale = 2; rock.maxScale = 3; rock.minTransparency = 0.2f; rock.maxTransparency = 0.3f;
		GameObject strip = Prop("Strip", typeof(RawImage), typeof(LoopImage));
		// An 8×50 texture in a 100×200 rect repeats 200 / 50 = 4 times vertically, while the
		// expected uvRect keeps its width at 1.
		strip.GetComponent<RawImage>().texture = new Texture2D(8, 50);
		((RectTransform)strip.transform).sizeDelta = new Vector2(100, 200);
		GameObject clock = Prop("Clock", typeof(Text), typeof(AC.Sound), typeof(AlarmClock));
		StartAlarm start = clock.AddComponent<StartAlarm>();
		start.bEnable = true;
		// AlarmClock starts disabled, and StartAlarm with bEnable set must turn it and its text
		// on.
		clock.GetComponent<AlarmClock>().enabled = false;
		clock.GetComponent<AlarmClock>().fClock = 1;
		foreach (GameObject go in new[] { spinner, fog, rock.gameObject, strip, clock }) go.SetActive(true);

		TestGame.Frames(5);
		// The fog is fully opaque at first, then fades in whole tenths, so alpha × 10 must be a
		// round number from 6 to 9.
		Assert.Equal(1, fog.GetComponent<SpriteRenderer>().color.a);
		TestGame.Frames(10);
		float alpha = fog.GetComponent<SpriteRenderer>().color.a * 10;
		Assert.InRange(alpha, 5.9f, 9.1f);
		Assert.Equal(Mathf.Round(alpha), alpha, 3);
		// A and B sit mirrored about the spinner, each 1 to √2 units from its centre, while the
		// glow stays at its local origin.
		Assert.Equal(spinner.transform.position, (a.position + b.position) / 2);
		Assert.InRange(Vector3.Distance(a.position, spinner.transform.position), 0.99f, 1.41f);
		Assert.Equal(Vector3.zero, glow.localPosition);
		Vector3 scale = rock.transform.localScale;
		// Scale is equal in x and y, lies between 2 and 3, and z stays at 1.
		Assert.True(scale.x == scale.y && scale.x >= 2 && scale.x <= 3 && scale.z == 1);
		Assert.InRange(rock.GetComponent<SpriteRenderer>().color.a, 0.2f, 0.3f);
		Assert.Equal(new Rect(0, 0, 1, 4), strip.GetComponent<RawImage>().uvRect);
		Assert.True(clock.GetComponent<AlarmClock>().enabled && clock.GetComponent<Text>().enabled);
		start.bEnable = false;
		// Clearing bEnable switches the alarm off on the next frame.
		TestGame.Frames(1);
		Assert.False(clock.GetComponent<AlarmClock>().enabled);
	}

	[Fact]
	public void AlarmSignatureAndSmokeAnswerTheirCutscenes()
	{
		TestGame.Start();
		GameObject clock = Prop("Clock", typeof(Text), typeof(AC.Sound));
		AlarmClock alarm = clock.AddComponent<AlarmClock>();
		alarm.BeepText = "BEEP";
		alarm.fClock = 0.5f;
		alarm.enabled = false;
		clock.SetActive(true);
		Text text = clock.GetComponent<Text>();

		// TurnOn shows nothing at first. After fClock 0.5, which is 30 frames, the text reads BEEP
		// and the sound plays.
		TestGame.Send(clock, "TurnOn");
		Assert.False(text.enabled);
		TestGame.Frames(30);
		Assert.True(text.enabled);
		Assert.Equal("BEEP", text.text);
		Assert.True(clock.GetComponent<AC.Sound>().IsPlaying());
		TestGame.Send(clock, "TurnOff");
		// TurnOff must leave the text, the component and the sound all off.
		TestGame.Frames(60);
		Assert.False(text.enabled || alarm.enabled || clock.GetComponent<AC.Sound>().IsPlaying());

		GameObject book = Prop("Book", typeof(Image), typeof(AC.Sound), typeof(Signature));
		book.GetComponent<Signature>().signDur = 0.5f;
		book.SetActive(true);
		// Signing starts the fill at once and completes it within signDur 0.5 (30 frames), with
		// the sound stopped at the end.
		TestGame.Send(book, "SignBook");
		Assert.InRange(book.GetComponent<Image>().fillAmount, 0.05f, 0.2f);
		TestGame.Frames(30);
		Assert.Equal(1, book.GetComponent<Image>().fillAmount);
		Assert.False(book.GetComponent<AC.Sound>().IsPlaying());

		GameObject smoke = Prop("Smoke");
		SmokeHandler handler = smoke.AddComponent<SmokeHandler>();
		handler.SmokeEndAL = TestGame.FlagList((ePuzzleFlag)40);
		handler.enabled = false;
		smoke.SetActive(true);
		TestGame.Send(smoke, "StartSmoke");
		// A click while the game is Paused must not end the smoke. The same click in the Normal
		// state runs SmokeEndAL (flag 40) and disables the handler.
		KickStarter.stateHandler.gameState = GameState.Paused;
		Input.mousePressed[0] = true;
		TestGame.Frames(2);
		Assert.False(PuzzleFlags.IsSolved(40));
		KickStarter.stateHandler.gameState = GameState.Normal;
		Input.mousePressed[0] = true;
		TestGame.Frames(2);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.False(handler.enabled);
	}

	[Fact]
	public void ScreenEffectsEaseTheirMaterials()
	{
		TestGame.Start();
		GameObject cam = Prop("CamRender", typeof(Camera));
		ScreenEffect fire = cam.AddComponent<ScreenEffect>(), trip = cam.AddComponent<ScreenEffect>();
		fire.Material = new Material();
		trip.Material = new Material();
		fire.StrengthIncreasePerSecond = 1;
		WoodsCameraEffects woods = cam.AddComponent<WoodsCameraEffects>();
		woods.FireEffect = fire;
		woods.TrippingEffect = trip;
		GrayscaleFader gray = cam.AddComponent<GrayscaleFader>();
		gray.material = new Material();
		cam.SetActive(true);

		TestGame.Send(cam, "TurnOnFireEffect");
		// At 1 per second, 27 frames is 0.45 s, so the strength is close to 0.5 while it ramps up.
		TestGame.Frames(27);
		Assert.True(fire.IsOn);
		Assert.InRange(fire.Material.GetFloat("_Strength"), 0.45f, 0.55f);
		// Tripping strength is added at once and reads 0.5 two frames later; turning fire off
		// leaves tripping on.
		woods.AddTrippingStrengthInstant(5);
		TestGame.Frames(2);
		Assert.Equal(0.5f, trip.Material.GetFloat("_Strength"), 3);
		TestGame.Send(cam, "TurnOffFireEffect");
		Assert.False(fire.IsOn);
		Assert.True(trip.IsOn);

		gray.TurnOn();
		// After 150 frames (2.5 s) the effect amount is about half. After SnapOn, TurnOff must
		// bring it back to 0 within 600 frames.
		TestGame.Frames(150);
		Assert.InRange(gray.material.GetFloat("_EffectAmount"), 0.45f, 0.55f);
		gray.SnapOn();
		gray.TurnOff();
		TestGame.Frames(600);
		Assert.Equal(0, gray.material.GetFloat("_EffectAmount"));
	}

	[Fact]
	public void ProgressDotsBlinkAndHighlightRunOnTheirOwn()
	{
		TestGame.Start();
		GameObject dots = Prop("Dots", typeof(Text));
		dots.AddComponent<DotsProgress>().TextToTheLeft = (RectTransform)new GameObject("Label", typeof(RectTransform)).transform;
		dots.SetActive(true);
		DotsProgress progress = dots.GetComponent<DotsProgress>();
		Text text = dots.GetComponent<Text>();
		// Starting shows one dot at once and adds one about every 31 frames, up to three; stopping
		// clears the text.
		progress.StartProgress();
		Assert.Equal(".", text.text);
		TestGame.Frames(31);
		Assert.Equal("..", text.text);
		TestGame.Frames(31);
		Assert.Equal("...", text.text);
		progress.StopProgress();
		TestGame.Frames(60);
		Assert.Equal("", text.text);

		Sprite on = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero), off = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		ProcessingBlink blink = new GameObject("Light").AddComponent<ProcessingBlink>();
		blink.gameObject.AddComponent<Image>();
		blink.On = on;
		blink.Off = off;
		TestGame.Frames(1);
		blink.StartBlinking();
		bool lit = false;
		// The blink may be off on any single frame, so the loop looks for the on sprite anywhere
		// within 60 frames.
		for (int i = 0; i < 60; i++, TestGame.Frames(1)) lit |= blink.GetComponent<Image>().sprite == on;
		Assert.True(lit);
		blink.StopBlinking();
		TestGame.Frames(60);
		// Stopping must leave the off sprite, not whichever one happened to be showing.
		Assert.Same(off, blink.GetComponent<Image>().sprite);

		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject program = Prop("Program", typeof(DesktopProgram));
		DesktopProgram icon = program.GetComponent<DesktopProgram>();
		icon.Image = new GameObject("Icon").AddComponent<Image>();
		icon.TextOutline = new GameObject("Name").AddComponent<OutlineThick>();
		program.SetActive(true);
		TestGame.Frames(1);
		Assert.False(icon.TextOutline.enabled);
		// Selecting the program through the EventSystem turns its outline on and tints the icon.
		EventSystem.current.SetSelectedGameObject(program);
		TestGame.Frames(1);
		Assert.True(icon.TextOutline.enabled);
		Assert.Equal(Extensions.CreateColor(0xFFDC7E), icon.Image.color);
	}

	[Fact]
	public void BackgroundSpritesScrollAndComeBackAround()
	{
		TestGame.Start();
		Sprite tile = Sprite.Create(new Texture2D(104, 10), new Rect(0, 0, 104, 10), Vector2.zero);
		GameObject clouds = Prop("Clouds", typeof(SpriteRenderer));
		clouds.GetComponent<SpriteRenderer>().sprite = tile;
		clouds.transform.localPosition = new Vector3(0.5f, 0, 0);
		// A negative spriteSpeed moves the tile left, from x 0.5 to between 0.3 and 0.4.
		clouds.AddComponent<SpriteScroll>().spriteSpeed = -1;
		clouds.SetActive(true);
		GameObject car = Prop("Car", typeof(SpriteRenderer));
		RandomObjectSpawner spawner = car.AddComponent<RandomObjectSpawner>();
		spawner.randSprites = new[] { tile };
		spawner.spriteSpeed = -1;
		// With threshold −1 and a 2–3 s delay, after 70 frames the car must be back between x 1.8
		// and 2.9, with y at −1 and the only sprite it was given.
		spawner.threshold = -1;
		spawner.minDelay = 2;
		spawner.maxDelay = 3;
		car.SetActive(true);

		TestGame.Frames(70);

		Assert.InRange(clouds.transform.localPosition.x, 0.3f, 0.4f);
		Assert.InRange(car.transform.localPosition.x, 1.8f, 2.9f);
		Assert.Equal(-1, car.transform.localPosition.y);
		Assert.Same(tile, car.GetComponent<SpriteRenderer>().sprite);
	}
}
