/*
 * Clicks the GraveLayout menu's named elements through three stages: graves, dates and digits. It
 * then checks puzzlesSolved, the sketch shown, element visibility and which hint cutscene ran.
 * OpenGraveLayout builds the canvas inactive, with a Variables component holding ids 0 and 4 and
 * one CallAL per hint, each running a list that solves its own flag. menu and progress are static
 * fields that OpenGraveLayout sets and Click and the assertions read, so it must run first in each
 * test. The last test covers the separate Tombstone menu.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GraveTests
{
	/// <summary>
	/// Both fields are reassigned on every OpenGraveLayout call, so each test uses its own menu and
	/// variables.
	/// </summary>
	static Menu menu;
	static Variables progress;

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		GameObject child = new GameObject(name, typeof(RectTransform));
		child.transform.SetParent(parent.transform);
		return child.AddComponent<T>();
	}

	static CallAL Cutscene(GameObject parent, ePuzzleFlag flag)
	{
		// Each child is named after its flag, so every hint has its own object and list.
		CallAL call = Child<CallAL>(parent, flag.ToString());
		call.ALToRun = TestGame.FlagList(flag);
		return call;
	}

	// The GraveLayout menu's canvas with the layout, its sketch and its progress variables.
	static GraveLayout OpenGraveLayout()
	{
		GameObject canvas = new GameObject("GraveLayout", typeof(RectTransform));
		canvas.SetActive(false);
		GameObject layout = Child<RectTransform>(canvas, "Layout").gameObject;
		layout.AddComponent<TranslatedImage>().Translations = new TranslationImages();
		progress = layout.AddComponent<Variables>();
		// The integer keeps its label as written. The boolean with id 4 is expected to become true
		// after the digit-amount hint.
		progress.vars.Add(new GVar { id = 0, label = "PoemPuzzlesSolved#?", type = VariableType.Integer });
		progress.vars.Add(new GVar { id = 4, type = VariableType.Boolean });
		GraveLayout grave = layout.AddComponent<GraveLayout>();
		grave.compVariables = progress;
		grave.firstPoem = Child<LabelButton>(layout, "FirstPoem");
		grave.secondPoem = Child<LabelButton>(layout, "SecondPoem");
		grave.thirdPoem = Child<LabelButton>(layout, "ThirdPoem");
		grave.digitSequence = Child<LabelButton>(layout, "Sequence");
		// The Sequence button gets a Text child. The first test reads the finished sequence from
		// txtDigitSequence.
		Child<Text>(grave.digitSequence.gameObject, "SequenceText");
		grave.poemParent = Child<RectTransform>(layout, "Poems");
		grave.graveSpotParent = Child<RectTransform>(layout, "Notes");
		grave.digitsParent = Child<RectTransform>(layout, "Digits");
		grave.CrossHighlighted = new TranslationImages { english = new Sprite() };
		grave.DatesUnderlined = new TranslationImages { english = new Sprite() };
		grave.CodeUnderlined = new TranslationImages { english = new Sprite() };
		grave.solvedPuzzlePartAL = Cutscene(layout, ePuzzleFlag.eDistractedLenny);
		grave.noSelectionHintAL = Cutscene(layout, ePuzzleFlag.eHasRepairedLightBulb);
		grave.birthCountHintAL = Cutscene(layout, ePuzzleFlag.eTriedCallingWadeResidence);
		grave.correctYearHintAL = Cutscene(layout, ePuzzleFlag.eHasUnlockedAttic);
		grave.doubleDigitHintAL = Cutscene(layout, ePuzzleFlag.eTriedTurningOnLamp);
		grave.digitAmountHintAL = Cutscene(layout, ePuzzleFlag.eTurnedOnLampInAttic);
		menu = PlayerMenus.GetMenuWithName("GraveLayout");
		menu.LoadUnityUI(canvas.AddComponent<Canvas>());
		menu.TurnOn(false);
		TestGame.Frames(1);
		return grave;
	}

	static void Click(params string[] elements)
	{
		foreach (string element in elements) menu.GetElementWithName(element).ProcessClick(menu, 0, MouseState.SingleClick);
		// Two frames follow the clicks, so a Confirm's cutscene can run before the assertions.
		TestGame.Frames(2);
	}

	static bool Played(ePuzzleFlag hint)
	{
		return PuzzleFlags.IsSolved((int)hint);
	}

	[Fact]
	public void SolvingTheThreePoemsShowsTheCode()
	{
		TestGame.Start();
		GraveLayout grave = OpenGraveLayout();

		// Graves 2, 5, 6, 7 and 10 solve stage one, after which Grave1 is hidden.
		Click("Grave2", "Grave5", "Grave6", "Grave7", "Grave10", "Confirm");
		Assert.Equal(1, grave.puzzlesSolved);
		Assert.False(menu.GetElementWithName("Grave1").IsVisible);
		Click("Date2", "Date9", "Date11", "Confirm");
		// Once all three stages are solved, the sketch is CodeUnderlined, the sequence reads
		// "611122", DigitSequence shows, the digit buttons hide and the solved cutscene has run.
		Click("Digit9", "Digit1", "Digit5", "Confirm");

		Assert.Equal(3, grave.puzzlesSolved);
		Assert.Same(grave.CodeUnderlined.english, grave.GetComponent<TranslatedImage>().sprite);
		Assert.Equal("611122", grave.txtDigitSequence.text);
		Assert.True(menu.GetElementWithName("DigitSequence").IsVisible);
		Assert.False(menu.GetElementWithName("Digit1").IsVisible);
		Assert.True(Played(ePuzzleFlag.eDistractedLenny));
	}

	[Fact]
	public void ALanguageWithoutItsOwnSketchShowsTheEnglishOne()
	{
		TestGame.Start();
		GraveLayout grave = OpenGraveLayout();
		Click("Grave2", "Grave5", "Grave6", "Grave7", "Grave10", "Confirm");

		// The added language has no sprite of its own, so the image falls back to the English
		// CrossHighlighted, the sketch for stage one.
		KickStarter.speechManager.languages.Add("Japanese");
		Options.SetLanguage(KickStarter.speechManager.languages.Count - 1);
		TestGame.Frames(1);
		Assert.Same(grave.CrossHighlighted.english, grave.GetComponent<TranslatedImage>().sprite);
	}

	[Fact]
	public void WrongAnswersPlayTheirHints()
	{
		TestGame.Start();
		GraveLayout grave = OpenGraveLayout();

		// Confirming with nothing picked plays the no-selection hint. Later stages are reached by
		// setting puzzlesSolved directly.
		Click("Confirm");
		Assert.True(Played(ePuzzleFlag.eHasRepairedLightBulb));
		grave.puzzlesSolved = 1;
		// Wrong dates play the birth-count hint. Digits 924 play the correct-year hint, 336 the
		// double-digit hint, and the four digits 9156 the digit-amount hint. Clear empties each
		// attempt first, and none of them advance puzzlesSolved.
		Click("Date1", "Date3", "Date4", "Confirm");
		Assert.True(Played(ePuzzleFlag.eTriedCallingWadeResidence));
		grave.puzzlesSolved = 2;
		Click("Digit9", "Digit2", "Digit4", "Confirm");
		Assert.True(Played(ePuzzleFlag.eHasUnlockedAttic));
		Click("Clear", "Digit3", "Digit3", "Digit6", "Confirm");
		Assert.True(Played(ePuzzleFlag.eTriedTurningOnLamp));
		Click("Clear", "Digit9", "Digit1", "Digit5", "Digit6", "Confirm");
		Assert.True(Played(ePuzzleFlag.eTurnedOnLampInAttic));
		Assert.True(progress.GetVariable(4).BooleanValue);

		Assert.Equal(2, grave.puzzlesSolved);
		Assert.False(Played(ePuzzleFlag.eDistractedLenny));
	}

	[Fact]
	public void ClearForgetsWrongGraves()
	{
		TestGame.Start();
		GraveLayout grave = OpenGraveLayout();

		// Clear after a wrong Confirm drops Grave1, Grave4 and Grave2, so the correct five picks
		// alone solve stage one.
		Click("Grave1", "Grave4", "Grave2", "Confirm", "Clear");
		Click("Grave2", "Grave5", "Grave6", "Grave7", "Grave10", "Confirm");
		Assert.Equal(1, grave.puzzlesSolved);
	}

	[Fact]
	public void ATombstoneShowsItsStoneUntilAClick()
	{
		TestGame.Start();
		GameObject canvas = new GameObject("Tombstone", typeof(RectTransform));
		Image image = Child<Image>(canvas, "Image");
		Text text = Child<Text>(canvas, "Text");
		canvas.AddComponent<TombstoneUIHandler>();
		Menu tombstoneMenu = PlayerMenus.GetMenuWithName("Tombstone");
		tombstoneMenu.LoadUnityUI(canvas.AddComponent<Canvas>());
		Tombstone stone = new GameObject("Grave").AddComponent<Tombstone>();
		stone.m_Sprite = new Sprite();
		// The description holds a literal backslash and n, and the menu shows it as a real line
		// break.
		stone.m_Desc = "Here lies\\nMary";
		tombstoneMenu.TurnOn(false);

		TestGame.Send(stone.gameObject, "TurnOn");
		Assert.Same(stone.m_Sprite, image.sprite);
		Assert.Equal("Here lies\nMary", text.text);

		// A mouse press turns the menu off within one frame.
		Input.mousePressed[0] = true;
		TestGame.Frames(1);
		Assert.True(tombstoneMenu.IsOff());
	}
}
