/*
 * Tests the notebook. Setup clears its static note and phone-number lists, the removal and
 * grey-out lists and the current page, because these survive between tests. It also creates a
 * player, scene settings and canvases for the Notebook and Portraits menus. Tests build actions
 * with Act, run them in order through TestGame.Run, and check the static lists, the current page
 * and the menu buttons' labels, visibility and colours. Branch gives a check one flag list per
 * ending, so the flags solved afterwards show which ending was taken.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class NotebookTests
{
	// The last Action of the notebook's edit list: the edit is over.
	class EndEdit : AC.Action
	{
		/// <summary>
		/// Returning 0 lets the edit list finish at once, with editing marked over.
		/// </summary>
		public override float Run() { Notebook.GetInstance().IsEditingNote = false; return 0f; }
	}

	// The UI objects that the Notebook and Portraits prefabs hold for the menus, and the player.
	static Notebook Setup()
	{
		TestGame.Start();
		// These lists and the page are static, so without clearing them, notes from one test would
		// carry into the next.
		Notebook.m_lNotes.Clear();
		Notebook.m_lPhoneNumbers.Clear();
		Notebook.m_lRemovedNotes.Clear();
		Notebook.m_lRemovedPhoneNumbers.Clear();
		Notebook.m_lGreyedOut.Clear();
		Notebook.CurrentPage = null;
		KickStarter.player = Character<Player>("Player", 0);
		new GameObject("SceneSettings").AddComponent<SceneSettings>();
		Notebook notebook = Notebook.GetInstance();
		// Both sprites are the same 8 by 8 sprite.
		notebook.arrowSpriteRegular = notebook.xSpriteRegular = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);

		Canvas canvas = new GameObject("NotebookUI").AddComponent<Canvas>();
		// WriteNote later takes its Variables from this canvas, so the edit variables must live
		// here.
		TestGame.Vars(canvas.gameObject, "IsEditing EditAction NewText NewTextID IsContactNumber KeepOpenAfter ChangingMoreNotes");
		foreach (MenuElement element in PlayerMenus.GetMenuWithName("Notebook").elements)
		{
			// Titles that end in a digit are note rows, for example btnNote3, and get a
			// LabelButton with a Text child; others, such as btnNoteRight, get a CustomButton with
			// an Image child.
			bool row = char.IsDigit(element.title[element.title.Length - 1]);
			GameObject button = new GameObject(element.title, row ? typeof(LabelButton) : typeof(CustomButton), typeof(Image));
			button.transform.SetParent(canvas.transform);
			GameObject child = new GameObject("Text", row ? typeof(Text) : typeof(Image));
			child.transform.SetParent(button.transform);
		}
		PlayerMenus.GetMenuWithName("Notebook").LoadUnityUI(canvas);
		Canvas portraits = new GameObject("PortraitsUI").AddComponent<Canvas>();
		portraits.gameObject.AddComponent<Portraits>();
		new GameObject("PortraitLeft", typeof(Image)).transform.SetParent(portraits.transform);
		new GameObject("PortraitRight", typeof(Image)).transform.SetParent(portraits.transform);
		PlayerMenus.GetMenuWithName("Portraits").LoadUnityUI(portraits);
		return notebook;
	}

	static T Character<T>(string name, int id) where T : Char
	{
		// The extra component is created with the object, before T, and later carries the
		// character's inquiry list.
		T character = new GameObject(name, typeof(TelvoraChar)).AddComponent<T>();
		character.gameObject.AddComponent<ConstantID>().constantID = id;
		// The portrait texture is named after the character.
		character.portraitIcon.texture = new Texture2D(1, 1) { name = name };
		return character;
	}

	/// <summary>
	/// Creates an action of type T and applies the optional setter to its fields.
	/// </summary>
	static T Act<T>(System.Action<T> set = null) where T : AC.Action
	{
		T action = ScriptableObject.CreateInstance<T>();
		set?.Invoke(action);
		return action;
	}

	static MenuButton Button(string name)
	{
		// Returns null when the named element is not a MenuButton.
		return PlayerMenus.GetElementWithName("Notebook", name) as MenuButton;
	}

	[Fact]
	public void NumberAddedIsShownOnTheContactsPageUntilHidden()
	{
		Setup();
		TestGame.Run(Act<ActionAddNote>(a => { a.bIsNumber = true; a.Number = (ePhoneNumber)1; }),
			Act<ActionAddNote>(a => a.Note = eNote.Wade),
			Act<ActionOpenNotebook>(a => { a.m_bShowContacts = true; a.willWait = true; }));

		Assert.True(PlayerMenus.GetMenuWithName("Notebook").IsOn());
		Assert.Equal(Notebook.eNotebookPage.ePageContacts, Notebook.CurrentPage);
		// The contacts page lists only numbers, so the added number fills the first row and the
		// second row stays hidden.
		Assert.Equal(Utility.GetEnumDesc((ePhoneNumber)1), Button("btnNote1").label);
		Assert.False(Button("btnNote2").IsVisible);
		Assert.True(Notebook.IsNotebookOpen());

		TestGame.Run(Act<ActionNotebookHide>(a => a.willWait = true));
		Assert.True(PlayerMenus.GetMenuWithName("Notebook").IsOff());
		Assert.False(Notebook.IsNotebookOpen());
	}

	[Fact]
	public void NotesAreAddedOnceReplacedInPlaceAndNotAddedBackAfterRemoval()
	{
		Notebook notebook = Setup();
		// Trace: adding the first note, the second, the first again and the third gives three
		// notes, since the duplicate is ignored. The first replace swaps the first note for Attic
		// in place. The second replace finds nothing left to swap. Removing the second note and
		// adding the first again leaves Attic and the third note, because neither the replaced
		// note nor the removed one is added back.
		TestGame.Run(Act<ActionAddNote>(a => a.Note = eNote.Wade), Act<ActionAddNote>(a => a.Note = eNote.Cocky),
			Act<ActionAddNote>(a => a.Note = eNote.Wade), Act<ActionAddNote>(a => a.Note = eNote.Jimmy),
			Act<ActionReplaceNote>(a => { a.NoteOld = eNote.Wade; a.NoteNew = eNote.Attic; }),
			Act<ActionReplaceNote>(a => { a.NoteOld = eNote.Wade; a.NoteNew = eNote.Church; }),
			Act<ActionRemoveNote>(a => a.Note = eNote.Cocky), Act<ActionAddNote>(a => a.Note = eNote.Wade));

		Assert.Equal(new[] { eNote.Attic, eNote.Jimmy }, Notebook.m_lNotes);
		Assert.False(notebook.IsNoteAvailable(eNote.Cocky));
	}

	[Fact]
	public void ANoteClickedForACharacterIsAskedAboutAndGreyedOut()
	{
		Setup();
		NPC wade = Character<NPC>("Wade", 7);
		// As the game makes it: Branch All's parameter is left at its start, the list's parameter 0.
		ActionListAsset inquiry = ScriptableObject.CreateInstance<ActionListAsset>();
		inquiry.parameters.Add(new ActionParameter { ID = 0, parameterType = ParameterType.Integer });
		// Endings follow lNotes: Church runs flag 41, Jimmy runs flag 40, and the third socket
		// runs flag 42.
		inquiry.actions.Add(Branch(Act<ActionNotebookSwitch>(a => { a.lNotes = new List<int> { (int)eNote.Church, (int)eNote.Jimmy }; a.numSockets = 3; }), 41, 40, 42));
		wade.GetComponent<TelvoraChar>().m_NotebookInquiry = inquiry;
		ActionIsNotebookOpen check = Act<ActionIsNotebookOpen>(a => a.checkChar = wade);
		// The check on whether the notebook is open for this character gets its two endings.
		check.endings.AddRange(new[] { new ActionEnd(false), new ActionEnd(true) });
		Notebook notebook = Notebook.GetInstance();
		WriteNote write = PlayerMenus.GetMenuWithName("Notebook").RuntimeCanvas.gameObject.AddComponent<WriteNote>();
		write.Variables = write.GetComponent<Variables>();
		notebook.EditNoteActionList = ScriptableObject.CreateInstance<ActionListAsset>();
		notebook.EditNoteActionList.actions.Add(Act<ActionExecuteWaitableScript>(a => { a.WaitableScript = write; a.willWait = true; }));
		notebook.EditNoteActionList.actions.Add(Act<EndEdit>());
		TestGame.Run(Act<ActionAddNote>(a => a.Note = eNote.Jimmy), Act<ActionOpenNotebook>(a => a.m_DialogChar = wade), check,
			Act<ActionAddNote>(a => a.Note = eNote.Church));
		// The last note is not in the list yet when Run returns; it arrives only after the
		// following frames.
		Assert.False(Notebook.m_lNotes.Contains(eNote.Church));
		TestGame.Frames(300);
		Assert.Equal(new[] { eNote.Jimmy, eNote.Church }, Notebook.m_lNotes);
		Assert.Equal(18, Button("btnNote2").lineID);
		Assert.Equal(wade, notebook.GetDialogChar());

		// Clicking the first row asks the character about the held note, which runs flag 40's
		// ending and not the fallback.
		Button("btnNote1").uiButton.OnPointerClick(new PointerEventData(EventSystem.current));
		TestGame.Frames(5);

		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.False(PuzzleFlags.IsSolved(42));
		Assert.True(PlayerMenus.GetMenuWithName("Notebook").IsOn());
		// A note already asked about is drawn at alpha 0.4; the grey-out action with Refresh on
		// that note leaves it at full alpha.
		Assert.Equal(0.4f, Button("btnNote1").TextColor.a, 3);
		TestGame.Run(Act<ActionGreyOutNote>(a => { a.Note = eNote.Jimmy; a.Refresh = true; }));
		Assert.Equal(1f, Button("btnNote1").TextColor.a, 3);
	}
	[Fact]
	public void ANoteRewrittenInAnotherLanguageStartsFromItsShownWidth()
	{
		Notebook notebook = Setup();
		// These translations give the notes' speech lines text in language 1.
		KickStarter.speechManager.GetLine(4).translationText.Add("Jimmy Cochran, der Dealer");
		KickStarter.speechManager.GetLine(18).translationText.Add("Dreifaltigkeitskirche");
		Options.SetLanguage(1);
		WriteNote write = PlayerMenus.GetMenuWithName("Notebook").RuntimeCanvas.gameObject.AddComponent<WriteNote>();
		write.Variables = write.GetComponent<Variables>();
		notebook.EditNoteActionList = ScriptableObject.CreateInstance<ActionListAsset>();
		notebook.EditNoteActionList.actions.Add(Act<ActionExecuteWaitableScript>(a => { a.WaitableScript = write; a.willWait = true; }));
		TestGame.Run(Act<ActionAddNote>(a => a.Note = eNote.Jimmy), Act<ActionOpenNotebook>());
		Text shown = Button("btnNote1").uiText;
		Assert.Equal("Jimmy Cochran, der Dealer", shown.text);
		// The shown width of the first note's translated text, measured before the replace.
		float width = shown.preferredWidth;

		TestGame.Run(Act<ActionReplaceNote>(a => { a.NoteOld = eNote.Jimmy; a.NoteNew = eNote.Church; }));
		// After the replace, the row's parent starts at a width between 10 below the old shown
		// width and that width.
		Assert.InRange(shown.rectTransform.parent.GetComponent<RectTransform>().sizeDelta.x, width - 10, width);
	}

	static Menu Menu(string name) => PlayerMenus.GetMenuWithName(name);

	static void Click(string name) => Button(name).uiButton.OnPointerClick(new PointerEventData(EventSystem.current));

	/// <summary>
	/// An ending that runs the given flag's list as a cutscene.
	/// </summary>
	static ActionEnd RunFlag(int flag) => new ActionEnd { resultAction = ResultAction.RunCutscene, linkedAsset = TestGame.FlagList((ePuzzleFlag)flag) };

	/// <summary>
	/// Adds endings in the order given, so ending i runs flags[i].
	/// </summary>
	static T Branch<T>(T check, params int[] flags) where T : AC.Action
	{
		foreach (int flag in flags)
			check.endings.Add(RunFlag(flag));
		return check;
	}

	[Fact]
	public void ArrowsTurnThePagesOfNotesAndStopAtTheEnds()
	{
		Setup();
		// Ten notes fill more than one page.
		for (int i = 0; i < 10; i++)
			Notebook.m_lNotes.Add((eNote)i);
		TestGame.Run(Act<ActionOpenNotebook>(a => { a.m_bOpenLast = true; a.willWait = true; }));
		Assert.Equal(Notebook.eNotebookPage.ePageNotes, Notebook.CurrentPage);
		Assert.False(Button("btnNoteLeft").IsVisible);

		Click("btnNoteRight");
		// Pages hold eight rows, so the second page starts at note 8, shows two rows, and has no
		// right arrow.
		Assert.Equal(Utility.GetEnumDesc((eNote)8), Button("btnNote1").label);
		Assert.False(Button("btnNote3").IsVisible);
		Assert.True(Button("btnNoteLeft").IsVisible);
		Assert.False(Button("btnNoteRight").IsVisible);
		// Clicking the hidden right arrow on the last page leaves the rows unchanged.
		Button("btnNoteRight").ProcessClick(Menu("Notebook"), 0, MouseState.SingleClick);
		Assert.True(Button("btnNote1").IsVisible);

		Click("btnNoteLeft");
		Assert.Equal(Utility.GetEnumDesc((eNote)0), Button("btnNote1").label);
		Assert.True(Button("btnNote8").IsVisible);
		// Clicking left on the first page keeps it showing note 0.
		Button("btnNoteLeft").ProcessClick(Menu("Notebook"), 0, MouseState.SingleClick);
		Assert.Equal(Utility.GetEnumDesc((eNote)0), Button("btnNote1").label);
	}

	[Fact]
	public void AnEditShownInTheOpenNotebookLeavesItToReopenOnItsPage()
	{
		Notebook notebook = Setup();
		notebook.EditNoteActionList = ScriptableObject.CreateInstance<ActionListAsset>();
		notebook.EditNoteActionList.actions.Add(Act<EndEdit>());
		// A note shown while the contacts page is open, then a hide and a reopen of the last page,
		// brings the contacts page back with the note added.
		TestGame.Run(Act<ActionOpenNotebook>(a => { a.m_bShowContacts = true; a.willWait = true; }),
			Act<ActionAddNote>(a => { a.Note = eNote.Wade; a.bShow = true; }),
			Act<ActionNotebookHide>(a => a.willWait = true),
			Act<ActionOpenNotebook>(a => { a.m_bOpenLast = true; a.willWait = true; }));

		Assert.Equal(new[] { eNote.Wade }, Notebook.m_lNotes);
		Assert.True(Menu("Notebook").IsOn());
		Assert.Equal(Notebook.eNotebookPage.ePageContacts, Notebook.CurrentPage);
	}

	[Fact]
	public void ChecksBranchOnTheNotesHeldAndOnTheNoteAskedAbout()
	{
		Setup();
		// The held note takes ending 0 (flag 40); the number never added takes ending 1 (flag 43).
		TestGame.Run(Act<ActionAddNote>(a => a.Note = eNote.Wade), Branch(Act<ActionIsNoteAvailable>(a => a.Note = eNote.Wade), 40, 41));
		TestGame.Run(Branch(Act<ActionIsNoteAvailable>(a => { a.bIsNumber = true; a.Number = (ePhoneNumber)1; a.Note = eNote.Wade; }), 42, 43));
		// The inquiry goes on while the notebook is open for parameter 0's character, then branches on parameter 1's note.
		NPC wade = Character<NPC>("Wade", 7);
		TestGame.Run(Act<ActionOpenNotebook>(a => a.m_DialogChar = wade));
		ActionListAsset inquiry = ScriptableObject.CreateInstance<ActionListAsset>();
		inquiry.parameters.Add(new ActionParameter { ID = 0, gameObject = wade.gameObject });
		inquiry.parameters.Add(new ActionParameter { ID = 1, parameterType = ParameterType.Integer });
		ActionIsNotebookOpen open = Act<ActionIsNotebookOpen>(a => { a.parameterID = 0; a.checkChar = Character<NPC>("Jimmy", 8); });
		open.endings.AddRange(new[] { new ActionEnd(false), new ActionEnd(true) });
		inquiry.actions.Add(open);
		inquiry.actions.Add(Branch(Act<ActionNotebookSwitch>(a => { a.lNotes = new List<int> { (int)eNote.Wade, (int)eNote.Jimmy }; a.numSockets = 3; a.parameterID = 1; }), 44, 45, 46));
		// Parameter 1 picks the note: the second listed note runs flag 45, and a note not in
		// lNotes falls through to the third socket, flag 46.
		inquiry.Interact(1, (int)eNote.Jimmy);
		TestGame.Frames(3);
		inquiry.Interact(1, (int)eNote.Church);
		TestGame.Frames(3);

		// Flags in order 40 to 46, each expected solved or not according to the branches above.
		Assert.Equal(new[] { true, false, false, true, false, true, true }, new[] { 40, 41, 42, 43, 44, 45, 46 }.Select(f => PuzzleFlags.IsSolved(f)));
	}

	[Fact]
	public void ALoadReopensTheNotebookOnItsPageOnceItHasBeenShown()
	{
		Setup();
		// Portraits is on when this first save is made.
		Menu("Portraits").TurnOn(false);
		SaveSystem.SaveNewGame(false, "Save", null);
		SaveSystem.ContinueGame();
		// Loading that save leaves both menus off, since the notebook was not open when it was
		// saved.
		Assert.True(Menu("Portraits").IsOff());
		Assert.True(Menu("Notebook").IsOff());

		TestGame.Run(Act<ActionOpenNotebook>(a => { a.m_bShowContacts = true; a.willWait = true; }));
		// This save is made while the notebook is open on its contacts page.
		SaveSystem.SaveNewGame(false, "Open", null);
		TestGame.Run(Act<ActionNotebookHide>(a => a.willWait = true));
		SaveSystem.ContinueGame();
		// Loading the save made with the notebook open reopens it on the contacts page, even
		// though it was hidden before the load.
		Assert.True(Menu("Notebook").IsOn());
		Assert.Equal(Notebook.eNotebookPage.ePageContacts, Notebook.CurrentPage);
	}
}
