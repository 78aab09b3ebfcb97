/*
 * Exercises the audio analysis screen through its menu. Tapes builds records from clips generated
 * in memory and also registers each record's lines with the speech manager. OpenTapePlayer wires a
 * player, a time slider, a waveform and a record selection onto one inactive object, then switches
 * it on. The player and the selection share one Variables set, and the asserts read the record
 * number, playing state and position from it. Tests click menu elements by name, step frames, then
 * check those variables, the subtitle text and the waveform's transform and sprite.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TapePlayerTests
{
	Variables vars;
	RecordingPlayer player;
	TapeRecordSelection selection;
	Image waveform;

	// Records of 1 s clips (the tape's own sound); record n has n lines.
	static TapeRecords Tapes(params string[] titles)
	{
		TapeRecords tapes = ScriptableObject.CreateInstance<TapeRecords>();
		tapes.Records = new Record[titles.Length];
		for (int i = 0; i < titles.Length; i++)
		{
			AudioClip clip = AudioClip.Create(titles[i], 1000, 1, 1000, false);
			clip.SetData(new[] { 0.5f, -0.5f, 0.25f }, 0);
			List<string> lines = new List<string>();
			for (int j = 0; j <= i; j++)
			{
				lines.Add("Father " + titles[i] + j);
				// Numbering IDs from 9000 plus the current count gives every added line its own ID
				// as the list grows, including across the two Tapes calls in OpenTapePlayer.
				KickStarter.speechManager.lines.Add(new SpeechLine { lineID = 9000 + KickStarter.speechManager.lines.Count, text = lines[j] });
			}
			tapes.Records[i] = new Record { Title = titles[i], DialogueLines = lines, Custom = clip };
		}
		return tapes;
	}

	// The audio analysis screen as its scene holds it, on record 1.
	void OpenTapePlayer()
	{
		TestGame.Start();
		GameObject screen = new GameObject("AudioAnalysis");
		// Unity runs Awake and OnEnable of added components only once their object is active, so
		// keeping it inactive until every reference is assigned lets them start fully wired at the
		// SetActive(true) below.
		screen.SetActive(false);
		vars = TestGame.Vars(screen, "RecordingNumber IsPlaying PlayPosition PlayPosition_Max");
		// RecordingNumber counts from 1: the first test expects Next to make it 2 and to load the
		// two-line Call record at index 1.
		vars.GetVariable("RecordingNumber").IntegerValue = 1;
		RectTransform frame = new GameObject("Frame", typeof(RectTransform)).GetComponent<RectTransform>();
		frame.sizeDelta = new Vector2(50, 40);
		waveform = new GameObject("Waveform", typeof(Image)).GetComponent<Image>();

		player = screen.AddComponent<RecordingPlayer>();
		player.variables = vars;
		player.audioSource = screen.AddComponent<AudioSource>();
		player.timeSlider = screen.AddComponent<CustomSlider>();
		player.timeSlider.Variables = vars;
		player.timeSlider.VariableNameStart = "PlayPosition";
		player.timeSlider.SliderNumber = -1;
		player.subtitles = screen.AddComponent<Text>();
		player.waveformScroller = waveform.gameObject.AddComponent<WaveformScroller>();
		player.waveformScroller.Frame = frame;
		player.playingStateChanged = screen.AddComponent<CallAL>();
		player.playingStateChanged.ALToRun = ScriptableObject.CreateInstance<ActionListAsset>();
		WaveformRenderer renderer = waveform.gameObject.AddComponent<WaveformRenderer>();
		renderer.Frame = frame;

		selection = screen.AddComponent<TapeRecordSelection>();
		selection.Variables = vars;
		selection.WaveformRenderer = renderer;
		selection.Player = player;
		selection.SetRecordName = screen.AddComponent<CallAL>();
		// Each CallAL runs a list that solves its own puzzle flag, so the tests can tell through
		// PuzzleFlags whether the record name and words lists ran.
		selection.SetRecordName.ALToRun = TestGame.FlagList((ePuzzleFlag)40);
		selection.LoadWords = screen.AddComponent<CallAL>();
		selection.LoadWords.ALToRun = TestGame.FlagList((ePuzzleFlag)41);
		selection.TapeRecords = Tapes("Wade", "Call", "Noise");
		// Made is the record whose line the message test expects to hear after
		// AddProcessedMessage.
		selection.CustomMessageRecords = Tapes("Made");
		screen.SetActive(true);
		TestGame.Frames(2);
	}

	void MenuClick(string element)
	{
		// The click goes through the menu's own ProcessClick, as a single click on slot 0.
		PlayerMenus.GetElementWithName("AudioAnalysis", element).ProcessClick(PlayerMenus.GetMenuWithName("AudioAnalysis"), 0, MouseState.SingleClick);
	}

	float Var(string label) => vars.GetVariable(label).FloatValue;

	[Fact]
	public void ChosenRecordPlaysThroughWithItsWaveform()
	{
		OpenTapePlayer();
		// Previous is hidden on the first record and is expected to show once Next moves to the
		// second.
		Assert.False(PlayerMenus.GetElementWithName("AudioAnalysis", "Previous").IsVisible);
		MenuClick("Next");
		TestGame.Frames(3);
		Assert.Equal(2, vars.GetVariable("RecordingNumber").IntegerValue);
		Assert.True(PuzzleFlags.IsSolved(40) && PuzzleFlags.IsSolved(41));
		Assert.True(PlayerMenus.GetElementWithName("AudioAnalysis", "Previous").IsVisible);
		// The two-line Call record is expected to last 2 s, and its waveform to be 100 wide, twice
		// the 50-wide frame.
		Assert.Equal(2f, Var("PlayPosition_Max"), 3);
		Assert.Equal(100f, waveform.rectTransform.sizeDelta.x);

		MenuClick("PlayPause");
		Assert.True(vars.GetVariable("IsPlaying").BooleanValue);
		Assert.Equal("Call0", player.subtitles.text);
		// By these asserts, 90 frames make 1.5 s of playback, which is inside the record's second
		// line.
		TestGame.Frames(90);
		Assert.Equal("Call1", player.subtitles.text);
		Assert.Equal(1.5f, Var("PlayPosition"), 1);
		Assert.InRange(waveform.rectTransform.anchoredPosition.x, -40f, -35f);
		TestGame.Frames(60);
		// Another 60 frames pass the 2 s end: playback stops by itself and the position stays at
		// the end instead of going back to 0.
		Assert.False(vars.GetVariable("IsPlaying").BooleanValue);
		Assert.Equal(2f, Var("PlayPosition"), 3);
	}

	[Fact]
	public void ALoudSampleIsDrawnOnTheWaveformsTopRow()
	{
		OpenTapePlayer();
		waveform.GetComponent<WaveformRenderer>().OuterColor = Color.red;
		float[] low = new float[1000];
		// Every sample is -1, the loudest value, so the drawn column is expected to reach row 39,
		// the top of the 40-high frame.
		for (int i = 0; i < low.Length; i++) low[i] = -1f;
		selection.TapeRecords.Records[1].Custom.SetData(low, 0);
		MenuClick("Next");
		TestGame.Frames(2);
		Assert.Equal(Color.red, waveform.sprite.texture.GetPixel(5, 39));
	}

	[Fact]
	public void SliderStopAndLastRecord()
	{
		OpenTapePlayer();
		MenuClick("Next");
		// Three Next clicks from record 1 stop at record 3, the last of the three, where Next is
		// hidden.
		MenuClick("Next");
		MenuClick("Next");
		TestGame.Frames(1);
		Assert.Equal(3, vars.GetVariable("RecordingNumber").IntegerValue);
		Assert.False(PlayerMenus.GetElementWithName("AudioAnalysis", "Next").IsVisible);

		// Moving the slider sets the position without starting playback; Play then starts from 1.5
		// s, which falls in Noise's second line.
		player.timeSlider.value = 1.5f;
		TestGame.Frames(2);
		Assert.False(vars.GetVariable("IsPlaying").BooleanValue);
		Assert.Equal(1.5f, Var("PlayPosition"), 3);
		MenuClick("PlayPause");
		Assert.Equal("Noise1", player.subtitles.text);
		TestGame.Frames(6);
		// Stop puts the position back to 0 and clears the subtitle.
		MenuClick("Stop");
		TestGame.Frames(1);
		Assert.Equal(0f, Var("PlayPosition"));
		Assert.Equal("", player.subtitles.text);
	}

	[Fact]
	public void ALanguageChangeLoadsTheRecordAgainWithItsWaveformAndWords()
	{
		OpenTapePlayer();
		Sprite drawn = waveform.sprite;
		// The words list is switched to flag 42 before the language change, so only a reload
		// caused by that change can solve it; a new sprite shows the waveform was drawn again.
		selection.LoadWords.ALToRun = TestGame.FlagList((ePuzzleFlag)42);
		Options.SetLanguage(1);
		TestGame.Frames(2);
		Assert.NotSame(drawn, waveform.sprite);
		Assert.True(PuzzleFlags.IsSolved(42));
	}

	[Fact]
	public void BuiltMessageIsAddedToTheCallUntilALoadWithoutTheExport()
	{
		OpenTapePlayer();
		Notebook.GetInstance().enabled = false; // its menu's canvas is not part of this scene
		selection.AddProcessedMessage();
		MenuClick("PlayPause");
		Assert.Equal("Made0", player.subtitles.text);

		SaveSystem.SaveNewGame(false, "Not exported", null);
		SaveSystem.ContinueGame();
		// Loading a save made before the Exported File flag is set leaves the Call record with
		// only its own two lines; a save made after it brings the message line back behind them.
		Assert.Equal(2, selection.TapeRecords.Records[1].AllLines.Count);
		PuzzleFlags.SetSolved("Exported File");
		SaveSystem.SaveNewGame(false, "Exported", null);
		SaveSystem.ContinueGame();
		Assert.Equal(new[] { "Father Call0", "Father Call1", "Father Made0" }, selection.TapeRecords.Records[1].AllLines);
	}

	[Fact]
	public void ALineMissingFromTheSpeechKeepsTheOtherLinesWithTheirClips()
	{
		TestGame.Start();
		string[] spoken = { "Father&001 HELLO", "Father&002 CALL", "Father&003 BYE" };
		foreach (string line in spoken)
			KickStarter.speechManager.lines.Add(new SpeechLine { lineID = 9000 + KickStarter.speechManager.lines.Count, text = line, owner = "CharFather" });
		Record record = new Record { DialogueLines = new List<string> { spoken[0], "Father&004 UNKNOWN", spoken[1], spoken[2] } };
		// The second dialogue line has no speech line: index 2 is still expected to get FATH002,
		// index 1 to return its text without the speaker tag, and the record to be 3 long.
		record.LoadResources();

		Assert.Equal("Speech/Father/FATH002", record.AudioClip(2).name);
		Assert.Equal("UNKNOWN", record.Dialogue(1));
		Assert.Equal(3f, record.Length, 3);
	}
}
