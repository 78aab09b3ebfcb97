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
		new GameObject("LocalVariables").AddComponent<LocalVariables>().localVars.Add(new GVar { id = 3, type = VariableType.Integer });
		CallAL caller = new GameObject("Caller").AddComponent<CallAL>();
		caller.ALToRun = TestGame.FlagList((ePuzzleFlag)40);
		ActionDoOnce once = ScriptableObject.CreateInstance<ActionDoOnce>();
		once.variableID = 3;
		once.endings.Add(new ActionEnd());
		once.endings.Add(new ActionEnd { resultAction = ResultAction.Skip, skipAction = 3 });
		ActionSetMenuLabel label = ScriptableObject.CreateInstance<ActionSetMenuLabel>();
		label.menuName = "DisplayBottom";
		label.elementName = "TextBottom";
		label.label = "First visit";
		ActionExecuteSendMessage send = ScriptableObject.CreateInstance<ActionExecuteSendMessage>();
		send.ScriptObject = caller.gameObject;
		send.MethodName = "Call";
		send.endings.Add(new ActionEnd(true));
		ActionList list = new GameObject("Sequence").AddComponent<ActionList>();
		list.actions = new List<AC.Action> { once, label, send, TestGame.FlagList((ePuzzleFlag)62).actions[0] };

		list.Interact();
		TestGame.Frames(5);
		Assert.Equal("First visit", (PlayerMenus.GetElementWithName("DisplayBottom", "TextBottom") as MenuLabel).label);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.False(PuzzleFlags.IsSolved(62));

		list.Interact();
		TestGame.Frames(5);
		Assert.True(PuzzleFlags.IsSolved(62));
	}

	// A scene's scripted sequence: Wade speaks, a wait, then the scene's flag.
	class Visit : ExtendedScript
	{
		public int Flag = 62;
		public void Play(AC.Action caller) { Execute(Scene(), caller); }

		IEnumerator Scene()
		{
			yield return GetChar("Wade").GSay("You came back.");
			yield return Wait(1f);
			PuzzleFlags.SetSolved(Flag);
			yield return Finish();
		}
	}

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
		ActionList list = TestGame.Run(play, TestGame.FlagList((ePuzzleFlag)40).actions[0]);
		Assert.Equal("You came back.", KickStarter.dialog.speechList[0].text);
		TestGame.Frames(120);
		Assert.False(PuzzleFlags.IsSolved(62) || PuzzleFlags.IsSolved(40));
		TestGame.Frames(40);
		Assert.True(PuzzleFlags.IsSolved(62));
		Assert.True(PuzzleFlags.IsSolved(40));

		visit.Flag = 63;
		list.actions[1] = TestGame.FlagList((ePuzzleFlag)41).actions[0];
		list.Interact();
		TestGame.Frames(2);
		list.Skip();
		TestGame.Frames(3);
		Assert.Empty(KickStarter.dialog.speechList);
		Assert.True(PuzzleFlags.IsSolved(63));
		Assert.True(PuzzleFlags.IsSolved(41));
		Assert.False(ExtendedScript.bSkipping);
	}

	[Fact]
	public void ACanvasFadesInWhileTheListWaitsAndOutWithoutWaiting()
	{
		TestGame.Start();
		GameObject panel = new GameObject("Panel", typeof(CanvasGroup));
		panel.AddComponent<CanvasFader>().FadeTime = 0.5f;
		CanvasFadeIn fadeIn = panel.AddComponent<CanvasFadeIn>();
		CanvasFadeOut fadeOut = panel.AddComponent<CanvasFadeOut>();
		CanvasGroup group = panel.GetComponent<CanvasGroup>();
		group.alpha = 0f;
		TestGame.Frames(1);
		TestGame.Run(Act<ActionExecuteWaitableScript>(a => { a.WaitableScript = fadeIn; a.willWait = true; }), TestGame.FlagList((ePuzzleFlag)40).actions[0],
			Act<ActionExecuteWaitableScript>(a => a.WaitableScript = fadeOut), TestGame.FlagList((ePuzzleFlag)62).actions[0]);
		Assert.InRange(group.alpha, 0.05f, 0.95f);
		Assert.False(PuzzleFlags.IsSolved(40));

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
		check.endings.AddRange(new[] { new ActionEnd(true), new ActionEnd(true), new ActionEnd { resultAction = ResultAction.Skip, skipAction = 7 } });
		TestGame.Run(Act<ActionHotspotChangeInteraction>(a => { a.hotspot = hotspot; a.changeType = Enabled.ChangePlayerAction; a.playerAction = PlayerAction.WalkTo; }),
			Act<ActionHotspotChangeInteraction>(a => { a.hotspot = hotspot; a.interactionType = InteractionType.Inventory; a.invID = 1; a.changeType = Enabled.Disable; }),
			Act<ActionHotspotChangeInteraction>(a => { a.hotspot = hotspot; a.interactionType = InteractionType.Inventory; a.invID = 2; a.changeType = Enabled.ChangePlayerAction; a.playerAction = PlayerAction.WalkToMarker; }),
			Act<ActionHotspotChangeInteraction>(a => { a.hotspot = hotspot; a.interactionType = InteractionType.Inventory; a.invID = 3; a.changeType = Enabled.ChangePlayerAction; a.playerAction = PlayerAction.TurnToFace; }),
			Act<ActionSetHotspotIcon>(a => { a.hotspot = hotspot; a.icon = TestGame.Sprite("Door"); }),
			check, TestGame.FlagList((ePuzzleFlag)40).actions[0], TestGame.FlagList((ePuzzleFlag)62).actions[0]);

		Assert.True(PuzzleFlags.IsSolved(62));
		Assert.False(PuzzleFlags.IsSolved(40));
		Assert.False(hotspot.invButtons[0].isDisabled);
		Assert.True(hotspot.invButtons[1].isDisabled);
		Assert.Equal(PlayerAction.TurnToFace, hotspot.invButtons[0].playerAction);
		Assert.Equal(PlayerAction.TurnToFace, hotspot.unhandledInvButton.playerAction);
		Assert.True(hotspot.unhandledInvButton.faceAfter);
		Assert.Equal("Door", hotspot.customControllerIcon.texture.name);
	}

	[Fact]
	public void AnObjectEnabledWhenCloseEnoughRunsItsOwnList()
	{
		TestGame.Start();
		GameObject door = new GameObject("Door");
		door.SetActive(false);
		GameObject light = TestGame.Child(door, "Light");
		light.SetActive(false);
		door.AddComponent<CallALOnEnable>().ALToRun = TestGame.FlagList((ePuzzleFlag)40);
		GameObject player = new GameObject("Player");
		player.transform.position = new Vector3(3f, 0f, 0f);
		ActionDistCheck near = Act<ActionDistCheck>(a => { a.obFirst = player; a.obSecond = door; a.dist = 2f; });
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
		panel.SetActive(false);
		CallALOnVariableChanged onChange = panel.AddComponent<CallALOnVariableChanged>();
		onChange.Variables = TestGame.Vars(panel, "Count Other");
		onChange.VariableName = "Count";
		onChange.ALToRun = TestGame.FlagList((ePuzzleFlag)62);
		panel.SetActive(true);
		TestGame.Frames(1);
		Menu options = PlayerMenus.GetMenuWithName("Options");
		MenuElement defaults = options.GetElementWithName("Defaults");

		CallALOnClick.IgnoreOnceFor = "Defaults";
		defaults.ProcessClick(options, 0, MouseState.SingleClick);
		onChange.Variables.GetVariable("Other").SetValue(2);
		TestGame.Frames(3);
		Assert.False(PuzzleFlags.IsSolved(40) || PuzzleFlags.IsSolved(62));

		CallALOnUnityDoubleClick onDouble = new GameObject("Photo").AddComponent<CallALOnUnityDoubleClick>();
		onDouble.ALToRun = TestGame.FlagList((ePuzzleFlag)63);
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
}
