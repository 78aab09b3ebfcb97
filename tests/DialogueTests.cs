/*
 * Tests dialogue actions end to end: choosing options with portraits and branching, skipping and
 * the speech log, parameter speakers, bottom text timing, option layout, timed options, multi-line
 * speech, expression tokens and voice clip names. Setup creates the player and an NPC with named
 * portrait textures, a DefaultConversation with six options, and the Portraits canvas loaded into
 * its menu. The Portraits property reads that component back from the menu's runtime canvas. Lists
 * are run with TestGame.Run or Interact, frames are advanced, and assertions read KickStarter's
 * speech list, the speech log and the puzzle flags.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests
{
	// The player, an NPC, the scene's DefaultConversation and the Portraits UI objects.
	static NPC Setup()
	{
		TestGame.Start();
		KickStarter.player = new GameObject("Player").AddComponent<Player>();
		// Portraits reports the texture name as the current portrait name, so Wade's portrait
		// shows as "Wade".
		KickStarter.player.portraitIcon.texture = new Texture2D(1, 1) { name = "Kathy" };
		NPC npc = new GameObject("Wade").AddComponent<NPC>();
		npc.portraitIcon.texture = new Texture2D(1, 1) { name = "Wade" };
		Conversation conversation = new GameObject("DefaultConversation").AddComponent<Conversation>();
		// The conversation gets six options with IDs 1 to 6. The timer test asserts lastOption 5
		// after the options are closed on time.
		for (int i = 1; i <= 6; i++) conversation.options.Add(new ButtonDialog { ID = i });
		Canvas portraits = new GameObject("PortraitsUI", typeof(Portraits)).AddComponent<Canvas>();
		new GameObject("PortraitLeft", typeof(Image)).transform.SetParent(portraits.transform);
		new GameObject("PortraitRight", typeof(Image)).transform.SetParent(portraits.transform);
		PlayerMenus.GetMenuWithName("Portraits").LoadUnityUI(portraits);
		return npc;
	}

	// The player asks the NPC, with two options to choose from.
	static ActionSimpleDialogue Dialogue(NPC wade)
	{
		ActionSimpleDialogue dialogue = ScriptableObject.CreateInstance<ActionSimpleDialogue>();
		dialogue.speaker = KickStarter.player;
		dialogue.speakee = wade;
		// Message 0 asks and message 1 says goodbye; the branching tests attach their ending
		// changes to these two indices.
		dialogue.lMessageTexts[0] = "Who are you?";
		dialogue.lMessageTexts[1] = "Goodbye.";
		return dialogue;
	}

	static Portraits Portraits => PlayerMenus.GetMenuWithName("Portraits").RuntimeCanvas.GetComponent<Portraits>();

	[Fact]
	public void ChosenOptionIsSpokenWithPortraitsAndBranches()
	{
		NPC wade = Setup();
		ActionSimpleDialogue dialogue = Dialogue(wade);
		// Ending 1 skips to the third action, so choosing "Goodbye." (option 1) sets flag 40 and
		// leaves flag 1 unset.
		dialogue.endings[1] = new ActionEnd { resultAction = ResultAction.Skip, skipAction = 2 };
		TestGame.Run(dialogue, TestGame.Flag(1), TestGame.Flag(40));
		TestGame.Frames(20);

		Assert.Equal(GameState.DialogOptions, KickStarter.stateHandler.gameState);
		Assert.True(PlayerMenus.GetMenuWithName("Conversation").IsOn());
		// While the options show, the NPC's portrait is on the right. Once the player speaks, the
		// left portrait is on and the right one is off.
		Assert.Equal("Wade", Portraits.currentRightPortraitName);
		GameObject.Find("DefaultConversation").GetComponent<Conversation>().RunOption(1);
		TestGame.Frames(10);

		Assert.Equal("Goodbye.", KickStarter.dialog.speechList[0].text);
		Assert.True(Portraits.m_bLeftPortraitEnabled);
		Assert.False(Portraits.m_bRightPortraitEnabled);
		Assert.True(PlayerMenus.GetMenuWithName("Subtitles").IsOn());
		TestGame.Frames(200);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.False(PuzzleFlags.IsSolved(1));
	}

	[Fact]
	public void SkippingTakesTheDefaultWhileOptionsShowElseTheChosenLineAndLogsIt()
	{
		NPC wade = Setup();
		ActionSimpleDialogue dialogue = Dialogue(wade);
		// With iDefaultOption 2, a skip while the options show is asserted to take "Goodbye.", log
		// it and follow ending 1. endings[0] is reset to a plain ActionEnd so that option 0
		// continues on to flag 1.
		dialogue.iDefaultOption = 2;
		dialogue.endings[0] = new ActionEnd();
		dialogue.endings[1] = new ActionEnd { resultAction = ResultAction.Skip, skipAction = 2 };
		ActionList list = TestGame.Run(dialogue, TestGame.Flag(1), TestGame.Flag(40));
		TestGame.Frames(20);
		list.Skip();
		Assert.True(PlayerMenus.GetMenuWithName("Conversation").IsOff());
		Assert.False(Portraits.m_bRightPortraitEnabled);
		Assert.Equal("Goodbye.", KickStarter.runtimeVariables.speechLog[0].fullText);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.False(PuzzleFlags.IsSolved(1));

		list.Interact();
		TestGame.Frames(20);
		GameObject.Find("DefaultConversation").GetComponent<Conversation>().RunOption(0);
		TestGame.Frames(10);
		Assert.Equal("Who are you?", KickStarter.dialog.speechList[0].text);
		// Skipping while a chosen line is being spoken ends it at once, empties the speech list
		// and logs the line as the second entry.
		list.Skip();
		Assert.Empty(KickStarter.dialog.speechList);
		Assert.Equal("Who are you?", KickStarter.runtimeVariables.speechLog[1].fullText);
		Assert.True(PuzzleFlags.IsSolved(1));
	}

	[Fact]
	public void SkipHeldFromBeforeTheOptionsPicksTheDefaultOnlyWhenPressedAgainAndLogsTheParameterSpeaker()
	{
		NPC wade = Setup();
		Rewired.Player input = Rewired.ReInput.players.GetPlayer(0);
		// The skip button is already held before the options appear. Only a fresh press after it
		// is released picks the default, here "Who are you?".
		input.SetButton("EndCutscene", true);
		TestGame.Frames(2);
		ActionSimpleDialogue dialogue = Dialogue(wade);
		// With no speaker set, parameter 0 gives the speaker, and the log records that game
		// object's name, "Player".
		dialogue.speaker = null;
		dialogue.parameterID = 0;
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		list.actions.Add(dialogue);
		list.parameters.Add(new ActionParameter { ID = 0, gameObject = KickStarter.player.gameObject });
		list.Interact();
		TestGame.Frames(40);
		Assert.Equal(GameState.DialogOptions, KickStarter.stateHandler.gameState);

		input.SetButton("EndCutscene", false);
		TestGame.Frames(10);
		input.SetButton("EndCutscene", true);
		TestGame.Frames(20);
		Assert.Equal("Who are you?", KickStarter.dialog.speechList[0].text);
		list.Skip();
		Assert.Equal("Player", KickStarter.runtimeVariables.speechLog[0].speakerName);
	}

	// The DisplayBottom canvas: its Variables on the canvas, the TextBottomTimer on the label it times.
	static RectTransform BottomText()
	{
		Canvas canvas = new GameObject("DisplayBottom").AddComponent<Canvas>();
		// DisplayTime and FadeTime live as Variables on the canvas, and the timer on the label
		// reads them from there.
		TestGame.Vars(canvas.gameObject, "DisplayTime FadeTime");
		GameObject text = TestGame.Child(canvas.gameObject, "TextBottom", typeof(RectTransform), typeof(Text));
		text.SetActive(false);
		TextBottomTimer timer = text.AddComponent<TextBottomTimer>();
		timer.Variables = canvas.GetComponent<Variables>();
		timer.textTransform = (RectTransform)text.transform;
		PlayerMenus.GetMenuWithName("DisplayBottom").LoadUnityUI(canvas);
		return timer.textTransform;
	}

	[Fact]
	public void BottomTextStaysForItsTimeEachRunThenTheListGoesOn()
	{
		TestGame.Start();
		RectTransform text = BottomText();
		ActionDisplayBottom display = ScriptableObject.CreateInstance<ActionDisplayBottom>();
		display.stringToDisplay = "A cold wind.";
		display.displayTime = 1f;
		display.fadeTime = 0.5f;
		display.bWaitUntilFinish = true;
		ActionList list = TestGame.Run(display, TestGame.Flag(40));
		Menu menu = PlayerMenus.GetMenuWithName("DisplayBottom");

		Assert.True(menu.IsEnabled());
		Assert.Equal("A cold wind.", text.GetComponent<Text>().text);
		// The label is asserted to sit at offsetMin x −180 and local y −100.
		Assert.Equal(-180f, text.offsetMin.x);
		Assert.Equal(-100f, text.localPosition.y);
		// The text shows for 1 s and fades for 0.5 s. After 95 frames the label is hidden but the
		// list still waits, and 30 frames later flag 40 is set.
		TestGame.Frames(95);
		Assert.False(text.gameObject.activeSelf);
		Assert.False(PuzzleFlags.IsSolved(40));
		TestGame.Frames(30);
		Assert.True(PuzzleFlags.IsSolved(40));

		list.Interact();
		TestGame.Frames(5);
		Assert.True(text.gameObject.activeSelf);

		// A skip while the text shows does not keep the next run from showing it.
		list.Skip();
		list.Interact();
		TestGame.Frames(5);
		Assert.True(text.gameObject.activeSelf);
	}

	[Fact]
	public void OptionsShareTheWidestWidthUpTo200AndSwitchingInputLaysThemOutAgain()
	{
		NPC wade = Setup();
		TestGame.HighlightPool();
		AlignDialogueOptions align = new GameObject("ConversationUI").AddComponent<AlignDialogueOptions>();
		for (int i = 0; i < align.lButtons.Length; i++)
		{
			align.lButtons[i] = TestGame.Child(align.gameObject, "Option" + i, typeof(RectTransform), typeof(VOText), typeof(ContentSizeFitter)).AddComponent<Button>();
			align.lButtons[i].GetComponent<VOText>().text = i == 1 ? "Who are you?" : "Yes";
		}
		ActionSimpleDialogue dialogue = ScriptableObject.CreateInstance<ActionSimpleDialogue>();
		dialogue.speaker = KickStarter.player;
		dialogue.speakee = wade;
		TestGame.Run(dialogue);
		TestGame.Frames(20);
		// Each option gets a "◆ " prefix, and every button takes the width of the widest option.
		// The test writes that width as 14 * 7, and 14 is the length of "◆ Who are you?".
		Assert.Equal("◆ Yes", align.lButtons[5].GetComponent<VOText>().text);
		Assert.All(align.lButtons, button => Assert.Equal(14 * 7f, ((RectTransform)button.transform).sizeDelta.x));

		// A much longer text would be wider than 200, so all buttons are capped at 200 once
		// pressing Action on the joystick switches the input method and they are laid out again.
		align.lButtons[2].GetComponent<VOText>().text = "I would rather not say anything about that night.";
		Rewired.ReInput.players.GetPlayer(0).SetButton("Action", true, Rewired.ControllerType.Joystick);
		TestGame.Frames(2);
		Assert.All(align.lButtons, button => Assert.Equal(200f, ((RectTransform)button.transform).sizeDelta.x));
	}

	[Fact]
	public void TimerWaitsOutCutscenesThenClosesTheOptionsAndRunsItsList()
	{
		NPC wade = Setup();
		Cutscene timeout = new GameObject("Timeout").AddComponent<Cutscene>();
		timeout.actions.Add(TestGame.Flag(40));
		CallALOnTimer timer = new GameObject("Timer").AddComponent<CallALOnTimer>();
		timer.ALToRun = timeout;
		timer.TimeUntilCall = 0.05f;
		// The timer is set to pause during cutscenes. While the options show, its 0.05 s runs out
		// within 20 frames; then the timer object is inactive and the Conversation menu is
		// disabled.
		timer.StopDuringCutscenes = true;
		ActionSimpleDialogue dialogue = ScriptableObject.CreateInstance<ActionSimpleDialogue>();
		dialogue.speaker = KickStarter.player;
		dialogue.speakee = wade;
		dialogue.lMessageTexts[0] = "Who are you?";
		TestGame.Run(dialogue);
		Assert.False(PuzzleFlags.IsSolved(40));

		TestGame.Frames(20);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.False(timer.gameObject.activeSelf);
		Assert.False(PlayerMenus.GetMenuWithName("Conversation").IsEnabled());
		Assert.Equal(5, GameObject.Find("DefaultConversation").GetComponent<Conversation>().lastOption);
	}

	[Fact]
	public void LinesAreSpokenInTurnWithTheirWaitsBeforeTheListGoesOn()
	{
		NPC wade = Setup();
		ActionSpeechMultiple lines = ScriptableObject.CreateInstance<ActionSpeechMultiple>();
		lines.nLines = 2;
		lines.speaker[0] = KickStarter.player;
		lines.speaker[1] = wade;
		lines.messageText[0] = "Hello?";
		lines.messageText[1] = "Go away.";
		// Wait times of 1 s and 0.5 s follow each line. The first line is gone after 100 frames,
		// the second speaker is talking 60 frames later, and flag 40 comes only after 140 more.
		lines.lWaitTimes[0] = 1f;
		lines.lWaitTimes[1] = 0.5f;
		TestGame.Run(lines, TestGame.Flag(40));
		Assert.Equal("Hello?", KickStarter.dialog.speechList[0].text);

		TestGame.Frames(100);
		Assert.Empty(KickStarter.dialog.speechList);
		TestGame.Frames(60);
		Assert.Equal(wade, KickStarter.dialog.speechList[0].speaker);
		TestGame.Frames(110);
		Assert.False(PuzzleFlags.IsSolved(40));
		TestGame.Frames(30);
		Assert.True(PuzzleFlags.IsSolved(40));
	}

	[Fact]
	public void ANarratedLineIsSpokenAndSkippedLinesAreLogged()
	{
		TestGame.Start();
		NPC wade = new GameObject("Wade").AddComponent<NPC>();
		ActionSpeechMultiple lines = ScriptableObject.CreateInstance<ActionSpeechMultiple>();
		lines.nLines = 2;
		// The first line has no speaker and is narrated. Its log entry has an empty speaker name,
		// and the next entry has "Wade".
		lines.speaker[1] = wade;
		lines.messageText[0] = "The wind howls.";
		lines.messageText[1] = "Who's there?";
		ActionList list = TestGame.Run(lines);
		Assert.Equal("The wind howls.", KickStarter.dialog.speechList[0].text);
		Assert.Null(KickStarter.dialog.speechList[0].speaker);

		list.Skip();
		Assert.Equal(new[] { "", "Wade" }, KickStarter.runtimeVariables.speechLog.ConvertAll(log => log.speakerName));
	}

	[Fact]
	public void AParameterGivesTheSpeakerWhoSpeaksAndIsLogged()
	{
		NPC wade = Setup();
		// With player switching on, the player the parameter gives is checked against the scene's player.
		KickStarter.settingsManager.playerSwitching = PlayerSwitching.Allow;
		ActionSpeechMultiple line = ScriptableObject.CreateInstance<ActionSpeechMultiple>();
		line.parameterID = 0;
		line.messageText[0] = "Hello?";
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		list.actions.Add(line);
		list.parameters.Add(new ActionParameter { ID = 0, gameObject = KickStarter.player.gameObject });
		list.Interact();
		TestGame.Frames(5);
		KickStarter.settingsManager.playerSwitching = PlayerSwitching.DoNotAllow;
		// The speaker is asserted to be the scene's player, found through the parameter's game
		// object.
		Assert.Equal(KickStarter.player, KickStarter.dialog.speechList[0].speaker);

		list.Skip();
		Assert.Equal("Player", KickStarter.runtimeVariables.speechLog[0].speakerName);
	}

	[Fact]
	public void AnExpressionTokenShowsTheSpeakersVariantPortraitAndIsNotSpoken()
	{
		NPC wade = Setup();
		// PortraitVariations {1, 2} and the expressions 0 "", 1 "Angry" and 2 "AngryLit" are set.
		// The token names Angry, but the portrait asserted is WadeAngryLit, and the token is
		// removed from the spoken text.
		wade.gameObject.AddComponent<TelvoraChar>().PortraitVariations = new[] { 1, 2 };
		foreach (string label in new[] { "", "Angry", "AngryLit" })
			wade.expressions.Add(new Expression { ID = wade.expressions.Count, label = label, portraitIcon = new CursorIconBase { texture = new Texture2D(1, 1) { name = "Wade" + label } } });
		ActionSpeechMultiple line = ScriptableObject.CreateInstance<ActionSpeechMultiple>();
		line.nLines = 1;
		line.speaker[0] = wade;
		line.messageText[0] = "[expression:Angry]Go away.";
		TestGame.Run(line);

		Assert.Equal("Go away.", KickStarter.dialog.speechList[0].text);
		Assert.Equal("WadeAngryLit", Portraits.currentRightPortraitName);
	}

	[Fact]
	public void ASpeakerWithoutAPortraitOrNoSpeakerStillTurnsThePortraitsOn()
	{
		NPC wade = Setup();
		// Without a portrait texture the Portraits menu still comes on. It is turned off before
		// the narrated run, so the second IsOn shows that run turned it on again.
		wade.portraitIcon.texture = null;
		ActionSpeechMultiple line = ScriptableObject.CreateInstance<ActionSpeechMultiple>();
		line.nLines = 1;
		line.speaker[0] = wade;
		line.messageText[0] = "Go away.";
		TestGame.Run(line);
		Menu portraits = PlayerMenus.GetMenuWithName("Portraits");
		Assert.True(portraits.IsOn());

		// A narrated line has no speaker, so no portrait either.
		portraits.TurnOff(false);
		line.speaker[0] = null;
		TestGame.Run(line);
		Assert.True(portraits.IsOn());
	}

	[Fact]
	public void VoiceClipsAreNamedAfterTheSpeakerAndTheLinesTag()
	{
		TestGame.Start();
		// Clips are matched to lines by text. "&012 MARCUS: Hello there." with owner CharMarcus
		// gives Speech/Marcus/MARC012: the folder is the owner without "Char", and the file is the
		// first four letters of MARCUS plus the tag digits.
		KickStarter.speechManager.lines.Add(new SpeechLine { lineID = 900, owner = "CharMarcus", text = "&012 MARCUS: Hello there." });
		KickStarter.speechManager.lines.Add(new SpeechLine { lineID = 901, owner = "CharMarcus", text = "MARCUS: No tag." });
		KickStarter.speechManager.lines.Add(new SpeechLine { lineID = 902, text = "&013 Nobody." });
		KickStarter.speechManager.lines.Add(new SpeechLine { lineID = 903, owner = "CharMarcus", text = "MARCUS: Rock & roll." });
		Record record = new Record { DialogueLines = new List<string> { "&012 MARCUS: Hello there.", "MARCUS: No tag.", "&013 Nobody.", "MARCUS: Rock & roll." } };
		record.LoadResources();
		// A line without a leading & tag, one without an owner, and one whose & falls inside the
		// text all get no clip and stay null in Clips.
		Assert.Equal(new[] { "Speech/Marcus/MARC012", null, null, null }, record.Clips.ConvertAll(clip => clip?.name));
	}
}
