/*
 * Tests the audio-analysis word puzzle. OpenAnalysis builds the screen inactive and gives
 * CustomMessage, LoadAvailableWords and WordLoadingSelection one shared Variables component and a
 * player holding a two-line record, then activates the screen. Tests click the generated word
 * buttons and AudioAnalysis menu elements, then read the shared variables, the panel texts and
 * which flag lists have run. Every test must call OpenAnalysis first, because it restarts the game
 * and replaces the vars, message and loading fields.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MessageTests
{
	/// <summary>
	/// Holds every variable the puzzle reads and writes, so assertions look here for its results.
	/// </summary>
	Variables vars;
	CustomMessage message;
	WordLoadingSelection loading;

	// The audio analysis screen as its scene holds it, with a record of the father's two spoken lines on the player.
	void OpenAnalysis(int recording)
	{
		TestGame.Start();
		// Each string carries a leading token before its spoken text; that token never shows up
		// among the offered words.
		string[] lines = { "Father&001 HELLO ERICA, IT'S YOUR FATHER.", "Father&002 CALL KATHY RAIN!" };
		for (int i = 0; i < lines.Length; i++)
			KickStarter.speechManager.lines.Add(new SpeechLine { lineID = 9000 + i, text = lines[i], owner = "CharFather" });
		GameObject screen = new GameObject("AudioAnalysis");
		// The screen stays inactive until every reference is set, so component start-up code runs
		// only once the wiring is complete.
		screen.SetActive(false);
		// The space-separated names become variables on the screen, and all components below share
		// them.
		vars = TestGame.Vars(screen, "RecordingNumber CurrentCustomMessage IsAnimatingWords HighestFinishedAnalyze HasShownCreepyMessage NormalizeIteration FinalMessage IsGreetingCharles IsGreetingGrandma IsGreetingJoseph IsGreetingFather IsGreetingKathy IsGreetingBaby IsGreetingFirstborn HasEricaName HasCharlesIntro HasKathyRequest HasAskedForVisit IsSentenceInRightOrder");
		// Tests pass 2 for the record whose words build the message and 1 to make the words belong
		// to the wrong record.
		vars.GetVariable("RecordingNumber").IntegerValue = recording;
		// This one template, a Button with a Text child, is used for the word buttons and the
		// message buttons; Texts and Click rely on that child.
		GameObject template = new GameObject("Word", typeof(Button));
		new GameObject("Text", typeof(Text)).transform.SetParent(template.transform);
		GameObject tape = new GameObject("Player");
		tape.SetActive(false);
		RecordingPlayer player = tape.AddComponent<RecordingPlayer>();
		player.CurrentRecord = new Record { DialogueLines = lines.ToList() };
		player.CurrentRecord.LoadResources();

		message = screen.AddComponent<CustomMessage>();
		// The message sees the same Variables component through both fields.
		message.Variables = message.AnalysisVariables = vars;
		message.MessagePanel = new GameObject("Message").transform;
		message.ButtonTemplate = template;
		message.ProcessActionList = screen.AddComponent<CallAL>();
		// The process list solves flag 40 and the wrong-record list solves flag 41, which is how
		// tests see that either one ran.
		message.ProcessActionList.ALToRun = TestGame.FlagList((ePuzzleFlag)40);
		message.WrongRecord = screen.AddComponent<CallAL>();
		message.WrongRecord.ALToRun = TestGame.FlagList((ePuzzleFlag)41);
		LoadAvailableWords words = screen.AddComponent<LoadAvailableWords>();
		words.Player = player;
		words.Variables = vars;
		words.WordsPanel = new GameObject("Words").transform;
		words.WordTemplate = template;
		words.CustomMessage = message;
		loading = new GameObject("LoadWords").AddComponent<WordLoadingSelection>();
		loading.LoadAvailableWords = words;
		screen.SetActive(true);
		// One frame lets the components run their start-up code on the now-active screen.
		TestGame.Frames(1);
	}

	/// <summary>
	/// Returns texts in hierarchy order, so asserts compare the order in which words sit on the
	/// panel.
	/// </summary>
	List<string> Texts(Transform panel) => panel.GetComponentsInChildren<Text>().Select(t => t.text).ToList();

	void Click(Transform panel, string word)
	{
		// Throws if no button on the panel shows that exact word, because First finds no match.
		panel.GetComponentsInChildren<Button>().First(b => b.GetComponentInChildren<Text>().text == word).OnPointerClick(new PointerEventData(EventSystem.current));
	}

	void Words(string words)
	{
		// Words are clicked in the given order, so the message is built in that same order.
		foreach (string word in words.Split(' ')) Click(loading.LoadAvailableWords.WordsPanel, word);
	}

	void MenuClick(string element)
	{
		PlayerMenus.GetElementWithName("AudioAnalysis", element).ProcessClick(PlayerMenus.GetMenuWithName("AudioAnalysis"), 0, MouseState.SingleClick);
	}

	/// <summary>
	/// Reads a Boolean puzzle variable by name.
	/// </summary>
	bool Is(string label) => vars.GetVariable(label).BooleanValue;

	[Fact]
	public void WordsFromTheTapeMakeTheFathersMessage()
	{
		OpenAnalysis(2);
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		// Run as a waitable script with willWait, so the list keeps running until the words have
		// finished appearing.
		ActionExecuteWaitableScript run = ScriptableObject.CreateInstance<ActionExecuteWaitableScript>();
		run.WaitableScript = loading;
		run.willWait = true;
		list.actions = new List<AC.Action> { run };
		list.Interact();
		TestGame.Frames(60);
		// The words are still appearing after 60 frames; by 140 frames they are done and the list
		// has ended.
		Assert.True(list.IsRunning());
		TestGame.Frames(80);
		Assert.False(list.IsRunning());
		// The offered words are sorted and stripped of punctuation, and no leading token appears,
		// drawn from both lines.
		Assert.Equal(new[] { "CALL", "ERICA", "FATHER", "HELLO", "IT'S", "KATHY", "RAIN", "YOUR" }, Texts(loading.LoadAvailableWords.WordsPanel));
		// Finishing the load records the recording number as the highest one analysed.
		Assert.Equal(2, vars.GetVariable("HighestFinishedAnalyze").IntegerValue);

		Words("HELLO ERICA IT'S YOUR FATHER CALL KATHY RAIN");
		MenuClick("ProcessMessage");
		TestGame.Frames(3);

		Assert.Equal("HELLO ERICA IT'S YOUR FATHER CALL KATHY RAIN", vars.GetVariable("CurrentCustomMessage").TextValue);
		Assert.True(Is("HasEricaName") && Is("HasCharlesIntro") && Is("HasKathyRequest") && Is("IsSentenceInRightOrder"));
		Assert.False(Is("IsGreetingFather") || Is("HasAskedForVisit"));
		Assert.True(PuzzleFlags.IsSolved(40));
	}

	[Fact]
	public void TheTapeOfLinesWithoutRecordedAudioDrawsItsWaveform()
	{
		OpenAnalysis(2);
		WaveformRenderer waveform = new GameObject("Waveform", typeof(Image)).AddComponent<WaveformRenderer>();
		waveform.Frame = new GameObject("Frame", typeof(RectTransform)).GetComponent<RectTransform>();
		waveform.ChangeRecord(loading.LoadAvailableWords.Player.CurrentRecord);
		TestGame.Frames(1);
		Assert.NotNull(waveform.GetComponent<Image>().sprite);
	}

	[Fact]
	public void ClearingTheWordsWhileTheyAppearEndsTheirCutscene()
	{
		OpenAnalysis(2);
		// Starting the load puts the game into a cutscene while the words appear.
		loading.Run();
		TestGame.Frames(20);
		Assert.Equal(GameState.Cutscene, KickStarter.stateHandler.gameState);
		// A second Run with the Empty selection during the first one must end that cutscene and
		// leave the panel empty.
		loading.SelectedWords = WordLoadingSelection.Words.Empty;
		loading.Run();
		TestGame.Frames(120);

		Assert.Equal(GameState.Normal, KickStarter.stateHandler.gameState);
		Assert.Empty(Texts(loading.LoadAvailableWords.WordsPanel));
	}

	[Fact]
	public void WordsAreErasedAndTheOrderAndLanguageChecked()
	{
		OpenAnalysis(2);
		// Skip fills the words panel at once, with no animation frames.
		loading.Skip();
		Words("CALL KATHY HELLO ERICA RAIN");
		// Clicking a word on the message panel removes it: the message goes from five words to
		// four, EraseLast drops one more, and adding a word brings it back to four.
		Click(message.MessagePanel, "RAIN");
		MenuClick("EraseLast");
		Words("ERICA");
		TestGame.Frames(2);
		Assert.Equal(new[] { "CALL", "KATHY", "HELLO", "ERICA" }, Texts(message.MessagePanel));
		MenuClick("ProcessMessage");
		Assert.True(Is("HasEricaName") && Is("HasKathyRequest"));
		Assert.False(Is("IsSentenceInRightOrder"));

		// With NormalizeIteration at 2, SetFinalMessage writes the full normalized sentence into
		// CurrentCustomMessage.
		vars.GetVariable("NormalizeIteration").IntegerValue = 2;
		message.SetFinalMessage();
		Assert.Equal("HELLO ERICA, IT'S YOUR FATHER. CALL KATHY RAIN AND GIVE HER WHAT SHE WANTS BYE.", vars.GetVariable("CurrentCustomMessage").TextValue);

		// Switching language clears both the message variable and the message panel; processing
		// afterwards builds the final message in the new language.
		Options.SetLanguage(1);
		TestGame.Frames(2);
		Assert.Equal("", vars.GetVariable("CurrentCustomMessage").TextValue);
		Assert.Empty(Texts(message.MessagePanel));
		MenuClick("ProcessMessage");
		Assert.StartsWith("HALLO ERICA", vars.GetVariable("FinalMessage").TextValue);
	}

	[Fact]
	public void WordsOfAnotherRecordAreRefusedAndCreepyWordsFillThePanel()
	{
		OpenAnalysis(1);
		loading.Skip();
		Words("HELLO");
		// With recording 1, the first clicked word runs the wrong-record list and is never added
		// to the message.
		TestGame.Frames(3);
		Assert.True(PuzzleFlags.IsSolved(41));
		Assert.Equal("", vars.GetVariable("CurrentCustomMessage").TextValue);

		// The Creepy selection needs a CreepyWords component on the loader's object; skipping then
		// fills the panel with 34 identical words.
		loading.gameObject.AddComponent<CreepyWords>();
		loading.SelectedWords = WordLoadingSelection.Words.Creepy;
		loading.Skip();
		TestGame.Frames(2);
		List<string> creepy = Texts(loading.LoadAvailableWords.WordsPanel);
		Assert.Equal(34, creepy.Count);
		Assert.All(creepy, word => Assert.Equal("CREEPYMESSAGE", word));
	}
}
