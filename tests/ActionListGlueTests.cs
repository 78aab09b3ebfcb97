/*
 * Exercises the actions and components that join AC action lists to scene objects: once-only
 * branches, coroutine scripts run from a list, canvas fades, hotspot changes, distance checks,
 * click and variable triggers, music, modal placement, menu fading and the skip queue. Each test
 * starts a fresh test game and builds actions with ScriptableObject.CreateInstance, mostly through
 * Act. It runs them with TestGame.Run or an ActionList's Interact, steps a set number of frames,
 * then checks state. Puzzle flags 40, 41, 62 and 63 serve as markers that a list or branch was
 * reached.
 */
using System.Collections;
using System.Collections.Generic;
using AC;
using UnityEngine;
using Xunit;

public class ActionListGlueTests
{
	[Fact]
	public void ASequenceRunsItsFirstBranchOnceThenTheOther()
	{
		TestGame.Start();
		// The once-only action keeps its state in local variable id 3, so that variable must exist
		// before the list runs.
		new GameObject("LocalVariables").AddComponent<LocalVariables>().localVars.Add(new GVar { id = 3, type = VariableType.Integer });
		CallAL caller = new GameObject("Caller").AddComponent<CallAL>();
		caller.ALToRun = TestGame.FlagList((ePuzzleFlag)40);
		ActionDoOnce once = ScriptableObject.CreateInstance<ActionDoOnce>();
		once.variableID = 3;
		once.endings.Add(new ActionEnd());
		// The first ending goes on to the label. The second skips to index 3 of [once, label,
		// send, Flag(62)], the flag 62 action, passing over the label and the send.
		once.endings.Add(new ActionEnd { resultAction = ResultAction.Skip, skipAction = 3 });
		ActionSetMenuLabel label = ScriptableObject.CreateInstance<ActionSetMenuLabel>();
		label.menuName = "DisplayBottom";
		label.elementName = "TextBottom";
		label.label = "First visit";
		ActionExecuteSendMessage send = ScriptableObject.CreateInstance<ActionExecuteSendMessage>();
		send.ScriptObject = caller.gameObject;
		send.MethodName = "Call";
		// This ending stops the list, which is why flag 62 stays unset after the first run even
		// though it is the next action.
		send.endings.Add(new ActionEnd(true));
		ActionList list = new GameObject("Sequence").AddComponent<ActionList>();
		list.actions = new List<AC.Action> { once, label, send, TestGame.Flag(62) };

		// First run: the once action takes its first ending, the label text is set, and the send
		// calls caller.Call, whose list sets flag 40.
		list.Interact();
		TestGame.Frames(5);
		Assert.Equal("First visit", (PlayerMenus.GetElementWithName("DisplayBottom", "TextBottom") as MenuLabel).label);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.False(PuzzleFlags.IsSolved(62));

		// Second run: the once action takes its other ending and jumps straight to flag 62.
		list.Interact();
		TestGame.Frames(5);
		Assert.True(PuzzleFlags.IsSolved(62));
	}

	// A scene's scripted sequence: Wade speaks, a wait, then the scene's flag.
	class Visit : ExtendedScript
	{
		/// <summary>
		/// A field rather than a constant, so the skip half of the test can point the second run at
		/// flag 63.
		/// </summary>
		public int Flag = 62;
		/// <summary>
		/// This is the method ActionExecuteScript calls by name. Passing the calling action to
		/// Execute is what lets the script hold that action's list until Finish or a skip.
		/// </summary>
		public void Play(AC.Action caller) { Execute(Scene(), caller); }

		IEnumerator Scene()
		{
			yield return GetChar("Wade").GSay("You came back.");
			yield return Wait(1f);
			PuzzleFlags.SetSolved(Flag);
			yield return Finish();
		}
	}

	/// <summary>
	/// Creates the action and applies the setter, so a test can build and configure an action
	/// inside one argument list.
	/// </summary>
	static T Act<T>(System.Action<T> set) where T : AC.Action
	{
		T action = ScriptableObject.CreateInstance<T>();
		set(action);
		return action;
	}

	[Fact]
	public void AScriptedSequenceHoldsItsListUntilFinishedOrSkipped()
	{
		TestGame.Start();
		new GameObject("Wade").AddComponent<NPC>();
		Visit visit = new GameObject("Visit").AddComponent<Visit>();
		AC.Action play = Act<ActionExecuteScript>(a => { a.linkedObject = visit.gameObject; a.FuncName = "Play"; });
		ActionList list = TestGame.Run(play, TestGame.Flag(40));
		// The line is queued as soon as Run returns, before any frame is stepped.
		Assert.Equal("You came back.", KickStarter.dialog.speechList[0].text);
		// The speech plus the one-second wait outlast 120 frames but end within 160. Both flags
		// turn on together because the list's next action waits for the script's Finish.
		TestGame.Frames(120);
		Assert.False(PuzzleFlags.IsSolved(62) || PuzzleFlags.IsSolved(40));
		TestGame.Frames(40);
		Assert.True(PuzzleFlags.IsSolved(62));
		Assert.True(PuzzleFlags.IsSolved(40));

		// The script's flag and the list's follow-up are both changed so the second run's results
		// can be told apart from the first's.
		visit.Flag = 63;
		list.actions[1] = TestGame.Flag(41);
		list.Interact();
		TestGame.Frames(2);
		// A skip two frames in must clear the speech, still run the rest of the script (flag 63)
		// and the list's next action (flag 41), and leave the static bSkipping off again.
		list.Skip();
		TestGame.Frames(3);
		Assert.Empty(KickStarter.dialog.speechList);
		Assert.True(PuzzleFlags.IsSolved(63));
		Assert.True(PuzzleFlags.IsSolved(41));
		Assert.False(ExtendedScript.bSkipping);
	}

	// A scene's pause: a second's wait, then the scene's flag.
	class Pause : ExtendedScript
	{
		public void Play(AC.Action caller) { Execute(Scene(), caller); }

		IEnumerator Scene()
		{
			yield return Wait(1f);
			PuzzleFlags.SetSolved(62);
			yield return Finish();
		}
	}

	[Fact]
	public void AScriptedWaitLastsItsSecondsOfGameTime()
	{
		TestGame.Start();
		Pause pause = new GameObject("Pause").AddComponent<Pause>();
		TestGame.Run(Act<ActionExecuteScript>(a => { a.linkedObject = pause.gameObject; a.FuncName = "Play"; }));
		TestGame.Frames(50);
		Assert.False(PuzzleFlags.IsSolved(62));
		// The one-second wait ends between frame 50 and frame 60, so the test clock runs close to
		// sixty frames a second.
		TestGame.Frames(10);
		Assert.True(PuzzleFlags.IsSolved(62));
	}

	[Fact]
	public void ACanvasFadesInWhileTheListWaitsAndOutWithoutWaiting()
	{
		TestGame.Start();
		GameObject panel = new GameObject("Panel", typeof(CanvasGroup));
		// FadeTime is 0.5 seconds, roughly thirty frames at the test clock.
		panel.AddComponent<CanvasFader>().FadeTime = 0.5f;
		CanvasFadeIn fadeIn = panel.AddComponent<CanvasFadeIn>();
		CanvasFadeOut fadeOut = panel.AddComponent<CanvasFadeOut>();
		CanvasGroup group = panel.GetComponent<CanvasGroup>();
		group.alpha = 0f;
		// A frame is stepped first so the components on the panel have started before the list
		// uses them.
		TestGame.Frames(1);
		// The fade-in sets willWait, so flag 40 waits for it. The fade-out does not, so flag 62
		// follows it at once.
		TestGame.Run(Act<ActionExecuteWaitableScript>(a => { a.WaitableScript = fadeIn; a.willWait = true; }), TestGame.Flag(40),
			Act<ActionExecuteWaitableScript>(a => a.WaitableScript = fadeOut), TestGame.Flag(62));
		Assert.InRange(group.alpha, 0.05f, 0.95f);
		Assert.False(PuzzleFlags.IsSolved(40));

		// By frame 30 the fade-in is done and the fade-out has only just begun, so flag 62 is set
		// while alpha is still above half. Thirty-five more frames bring alpha to zero.
		TestGame.Frames(30);
		Assert.True(PuzzleFlags.IsSolved(62));
		Assert.True(group.alpha > 0.5f);
		TestGame.Frames(35);
		Assert.Equal(0f, group.alpha);
	}

	[Fact]
	public void HotspotInteractionsAreChangedPerButtonAndBranchedOn()
	{
		TestGame.Start();
		Hotspot hotspot = TestGame.Hotspot("Door", 0f, 0f);
		hotspot.useButtons.Add(new HotspotButton());
		hotspot.invButtons.Add(new HotspotButton());
		hotspot.invButtons.Add(new HotspotButton());
		hotspot.unhandledInvButton = new HotspotButton();
		ActionHotspotCheckPlayerAction check = Act<ActionHotspotCheckPlayerAction>(a => a.hotspot = hotspot);
		// Only the third ending reaches a flag. It skips to index 7, Flag(62), over Flag(40) at
		// index 6. The asserts show this ending is taken once the use button's action becomes
		// WalkTo.
		check.endings.AddRange(new[] { new ActionEnd(true), new ActionEnd(true), new ActionEnd { resultAction = ResultAction.Skip, skipAction = 7 } });
		TestGame.Run(Act<ActionHotspotChangeInteraction>(a => { a.hotspot = hotspot; a.changeType = Enabled.ChangePlayerAction; a.playerAction = PlayerAction.WalkTo; }),
			Act<ActionHotspotChangeInteraction>(a => { a.hotspot = hotspot; a.interactionType = InteractionType.Inventory; a.invID = 1; a.changeType = Enabled.Disable; }),
			Act<ActionHotspotChangeInteraction>(a => { a.hotspot = hotspot; a.interactionType = InteractionType.Inventory; a.invID = 2; a.changeType = Enabled.ChangePlayerAction; a.playerAction = PlayerAction.WalkToMarker; }),
			Act<ActionHotspotChangeInteraction>(a => { a.hotspot = hotspot; a.interactionType = InteractionType.Inventory; a.invID = 3; a.changeType = Enabled.ChangePlayerAction; a.playerAction = PlayerAction.TurnToFace; }),
			Act<ActionSetHotspotIcon>(a => { a.hotspot = hotspot; a.icon = TestGame.Sprite("Door"); }),
			check, TestGame.Flag(40), TestGame.Flag(62));

		Assert.True(PuzzleFlags.IsSolved(62));
		Assert.False(PuzzleFlags.IsSolved(40));
		Assert.False(hotspot.invButtons[0].isDisabled);
		Assert.True(hotspot.invButtons[1].isDisabled);
		Assert.Equal(PlayerAction.TurnToFace, hotspot.invButtons[0].playerAction);
		Assert.Equal(PlayerAction.TurnToFace, hotspot.unhandledInvButton.playerAction);
		Assert.True(hotspot.unhandledInvButton.faceAfter);
		Assert.Equal("Door", hotspot.customControllerIcon.texture.name);

		// A hotspot without a use button, and none at all, branch as doing nothing.
		TestGame.Run(Act<ActionHotspotCheckPlayerAction>(a => a.hotspot = TestGame.Hotspot("Window", 2f, 0f)),
			Act<ActionHotspotCheckPlayerAction>(a => a.interactionType = InteractionType.Inventory), TestGame.Flag(41));
		Assert.True(PuzzleFlags.IsSolved(41));
	}

	[Fact]
	public void AnObjectEnabledWhenCloseEnoughRunsItsOwnList()
	{
		TestGame.Start();
		GameObject door = new GameObject("Door");
		// Both door and light start inactive, so turning on the light depends on affectChildren,
		// and the door's CallALOnEnable can only fire when this list enables it.
		door.SetActive(false);
		GameObject light = TestGame.Child(door, "Light");
		light.SetActive(false);
		door.AddComponent<CallALOnEnable>().ALToRun = TestGame.FlagList((ePuzzleFlag)40);
		GameObject player = new GameObject("Player");
		player.transform.position = new Vector3(3f, 0f, 0f);
		ActionDistCheck near = Act<ActionDistCheck>(a => { a.obFirst = player; a.obSecond = door; a.dist = 2f; });
		// The first ending goes on to the enable and the second stops the list. At (3,0,0) the
		// distance is 3, above the 2 limit, and the door stays off. At (1,1,0) it is about 1.41,
		// so the enable runs.
		near.endings.AddRange(new[] { new ActionEnd(), new ActionEnd(true) });
		AC.Action enable = Act<ActionEnable>(a => { a.obToAffect = door; a.bEnabled = true; a.affectChildren = true; });
		TestGame.Run(near, enable);
		Assert.False(door.activeSelf);

		player.transform.position = new Vector3(1f, 1f, 0f);
		TestGame.Run(near, enable);
		Assert.True(light.activeSelf);
		Assert.True(PuzzleFlags.IsSolved(40));
	}

	[Fact]
	public void ListsAreCalledOnAClickUnlessIgnoredOnceOnADoubleClickAndOnAVariableChange()
	{
		TestGame.Start();
		CallALOnClick onClick = new GameObject("Defaults").AddComponent<CallALOnClick>();
		onClick.MenuName = "Options";
		onClick.ElementName = "Defaults";
		onClick.ALToRun = TestGame.FlagList((ePuzzleFlag)40);
		GameObject panel = new GameObject("Panel");
		// The panel stays inactive while its listener's fields are filled in, then is activated
		// with everything set.
		panel.SetActive(false);
		CallALOnVariableChanged onChange = panel.AddComponent<CallALOnVariableChanged>();
		// The panel holds two variables, Count and Other. The listener watches only Count, so
		// changing Other must not set flag 62.
		onChange.Variables = TestGame.Vars(panel, "Count Other");
		onChange.VariableName = "Count";
		onChange.ALToRun = TestGame.FlagList((ePuzzleFlag)62);
		panel.SetActive(true);
		TestGame.Frames(1);
		Menu options = PlayerMenus.GetMenuWithName("Options");
		MenuElement defaults = options.GetElementWithName("Defaults");

		// IgnoreOnceFor names an element whose next click is dropped. The first click on Defaults
		// is swallowed and the one at the later ProcessClick sets flag 40.
		CallALOnClick.IgnoreOnceFor = "Defaults";
		defaults.ProcessClick(options, 0, MouseState.SingleClick);
		onChange.Variables.GetVariable("Other").SetValue(2);
		TestGame.Frames(3);
		Assert.False(PuzzleFlags.IsSolved(40) || PuzzleFlags.IsSolved(62));

		CallALOnUnityDoubleClick onDouble = new GameObject("Photo").AddComponent<CallALOnUnityDoubleClick>();
		onDouble.ALToRun = TestGame.FlagList((ePuzzleFlag)63);
		// A click count of 1 is not a double click, so flag 63 stays unset.
		onDouble.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { clickCount = 1 });
		TestGame.Frames(3);
		Assert.False(PuzzleFlags.IsSolved(63));

		defaults.ProcessClick(options, 0, MouseState.SingleClick);
		onChange.Variables.GetVariable("Count").SetValue(2);
		onDouble.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { clickCount = 2 });
		TestGame.Frames(3);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.True(PuzzleFlags.IsSolved(62));
		Assert.True(PuzzleFlags.IsSolved(63));
	}

	static Sound Music(string name)
	{
		Sound sound = new GameObject(name).AddComponent<Sound>();
		sound.soundType = SoundType.Music;
		return sound;
	}

	static ActionSoundExt SoundAct(Sound sound, SoundAction what, float seconds, bool wait)
	{
		// The clip has 44100 × seconds samples at 44100 Hz, so it lasts exactly the given seconds,
		// and the fade time matches. For example, 1f gives 44100 samples, one second.
		return Act<ActionSoundExt>(a => { a.runtimeSound = sound; a.soundAction = what; a.audioClip = AudioClip.Create("Clip", (int)(44100 * seconds), 1, 44100, false); a.fadeTime = seconds; a.willWait = wait; });
	}

	[Fact]
	public void MusicPlayedWithoutWaitingSetsItsVolumeEndsOtherMusicAndTheListGoesOn()
	{
		TestGame.Start();
		Sound old = Music("Old");
		// 441000 samples at 44100 Hz make a ten-second looping clip, still playing when the theme
		// starts.
		old.Play(AudioClip.Create("Old", 441000, 1, 44100, false), true);
		Sound theme = Music("Theme");
		ActionSoundExt play = SoundAct(theme, SoundAction.Play, 10f, false);
		play.loop = true;
		play.volume = .5f;
		TestGame.Run(play, TestGame.Flag(40));
		Assert.True(theme.IsPlaying(play.audioClip));
		Assert.Equal(.5f, theme.audioSource.volume);
		Assert.False(old.IsPlaying());
		Assert.True(PuzzleFlags.IsSolved(40));

		play.volume = .2f;
		// With ignoreIfPlaying set, the already playing theme keeps its 0.5 volume rather than
		// taking 0.2, and the list still goes on to flag 41.
		play.ignoreIfPlaying = true;
		TestGame.Run(play, TestGame.Flag(41));
		Assert.Equal(.5f, theme.audioSource.volume);
		Assert.True(PuzzleFlags.IsSolved(41));
	}

	[Fact]
	public void AWaitedPlayOrFadeOutHoldsTheListUntilTheSoundEnds()
	{
		TestGame.Start();
		Sound theme = Music("Theme");
		// The waited one-second clip holds flag 40 until about sixty frames have passed.
		TestGame.Run(SoundAct(theme, SoundAction.Play, 1f, true), TestGame.Flag(40));
		Assert.False(PuzzleFlags.IsSolved(40));
		TestGame.Frames(60);
		Assert.True(PuzzleFlags.IsSolved(40));

		theme.Play(true);
		// A waited half-second fade-out keeps the sound playing right after Run and holds flag 41
		// until the fade ends about thirty frames later.
		TestGame.Run(SoundAct(theme, SoundAction.FadeOut, .5f, true), TestGame.Flag(41));
		Assert.True(theme.IsPlaying());
		Assert.False(PuzzleFlags.IsSolved(41));
		TestGame.Frames(30);
		Assert.False(theme.IsPlaying());
		Assert.True(PuzzleFlags.IsSolved(41));
	}

	[Fact]
	public void AModalShowsCentredOrBesideTheCursorUpToTheRightBorder()
	{
		TestGame.Start();
		Canvas canvas = new GameObject("ComputerDesktop").AddComponent<Canvas>();
		// A 200 by 100 modal is placed under a canvas named like the menu, and LoadUnityUI then
		// links the menu to that canvas.
		RectTransform modal = (RectTransform)TestGame.Child(canvas.gameObject, "InfoModal", typeof(UnityEngine.UI.Image)).transform;
		modal.sizeDelta = new Vector2(200, 100);
		PlayerMenus.GetMenuWithName("ComputerDesktop").LoadUnityUI(canvas);
		// The CursorUI icon's local position serves as the cursor location for the MouseCursor
		// placement.
		TestGame.Child(new GameObject("CursorUI"), "Icon", typeof(UnityEngine.UI.RawImage)).transform.localPosition = new Vector3(50.4f, 30f);
		ActionShowModal show = Act<ActionShowModal>(a => { a.menuName = "ComputerDesktop"; a.modalLocation = ActionShowModal.ModalLocation.Center; });
		TestGame.Run(show);
		Assert.Equal(new Vector3(-100, 68), modal.localPosition);

		show.modalLocation = ActionShowModal.ModalLocation.MouseCursor;
		TestGame.Run(show);
		Assert.Equal(new Vector3(58, 22), modal.localPosition);
		show.rightBorder = new GameObject("Border");
		// A right border at x 40 caps the modal's x at 40, while y stays at 22.
		show.rightBorder.transform.localPosition = new Vector3(40, 0);
		TestGame.Run(show);
		Assert.Equal(new Vector3(40, 22), modal.localPosition);
		// With keyboard or controller input, the cursor placement gives way to the centred
		// position.
		KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
		TestGame.Run(show);
		Assert.Equal(new Vector3(-100, 68), modal.localPosition);
	}

	// The desktop menu drawn without its Unity UI: no panel or selectable object is linked.
	[Fact]
	public void AMenuWithoutItsUIObjectsLetsTheMenusAfterItFade()
	{
		TestGame.Start();
		Menu desktop = PlayerMenus.GetMenuWithName("ComputerDesktop");
		// The custom selectable is added with no UI object linked, the case named in the comment
		// above.
		desktop.elements.Add(ScriptableObject.CreateInstance<MenuCustomSelectable>());
		desktop.TurnOn(false);
		Menu demo = PlayerMenus.GetMenuWithName("Demo");
		demo.TurnOn(false);
		demo.TurnOff(true, 0.1f);
		TestGame.Frames(10);
		Assert.True(demo.IsOff());
	}

	[Fact]
	public void OnlyALoneSkippableListForgetsTheListsBegunBeforeIt()
	{
		TestGame.Start();
		// The queue is read through this reference after each step below.
		List<ActionList> queue = KickStarter.actionListManager.skipQueue;
		ActionList called = new GameObject("Called").AddComponent<ActionList>();
		// The waited sound keeps the caller running after it starts the called list, so both stay
		// queued in the order they began.
		ActionList caller = TestGame.Run(Act<ActionRunActionList>(a => a.actionList = called), SoundAct(Music("Theme"), SoundAction.Play, 1f, true));
		Assert.Equal(new[] { caller, called }, queue);

		ActionList unskippable = new GameObject("Unskippable").AddComponent<ActionList>();
		unskippable.isSkippable = false;
		unskippable.Interact();
		KickStarter.stateHandler.gameState = GameState.Paused;
		ActionList paused = new GameObject("Paused").AddComponent<ActionList>();
		paused.actionListType = ActionListType.RunInBackground;
		paused.Interact();
		// Neither the unskippable list nor the background list started while paused clears the
		// queue; it grows to three entries.
		Assert.Equal(3, queue.Count);

		KickStarter.stateHandler.gameState = GameState.Normal;
		ActionList lone = new GameObject("Lone").AddComponent<ActionList>();
		lone.Interact();
		// A skippable list begun alone in the normal state replaces everything queued before it.
		Assert.Equal(new[] { lone }, queue);
	}
}
