using System.Collections.Generic;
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
		public override float Run() { Notebook.GetInstance().IsEditingNote = false; return 0f; }
	}

	// The UI objects that the Notebook and Portraits prefabs hold for the menus, and the player.
	static Notebook Setup()
	{
		TestGame.Start();
		Notebook.m_lNotes.Clear();
		Notebook.m_lPhoneNumbers.Clear();
		Notebook.m_lRemovedNotes.Clear();
		Notebook.m_lRemovedPhoneNumbers.Clear();
		Notebook.m_lGreyedOut.Clear();
		Notebook.CurrentPage = null;
		KickStarter.player = Character<Player>("Player", 0);
		new GameObject("SceneSettings").AddComponent<SceneSettings>();
		Notebook notebook = Notebook.GetInstance();
		notebook.arrowSpriteRegular = notebook.xSpriteRegular = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);

		Canvas canvas = new GameObject("NotebookUI").AddComponent<Canvas>();
		TestGame.Vars(canvas.gameObject, "IsEditing EditAction NewText NewTextID IsContactNumber KeepOpenAfter ChangingMoreNotes");
		foreach (MenuElement element in PlayerMenus.GetMenuWithName("Notebook").elements)
		{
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
		T character = new GameObject(name, typeof(TelvoraChar)).AddComponent<T>();
		character.gameObject.AddComponent<ConstantID>().constantID = id;
		character.portraitIcon.texture = new Texture2D(1, 1) { name = name };
		return character;
	}

	static void Run(params AC.Action[] actions)
	{
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		list.actions = new List<AC.Action>(actions);
		list.Interact();
		TestGame.Frames(5);
	}

	static T Act<T>(System.Action<T> set = null) where T : AC.Action
	{
		T action = ScriptableObject.CreateInstance<T>();
		set?.Invoke(action);
		return action;
	}

	static MenuButton Button(string name)
	{
		return PlayerMenus.GetElementWithName("Notebook", name) as MenuButton;
	}

	[Fact]
	public void NumberAddedIsShownOnTheContactsPageUntilHidden()
	{
		Setup();
		Run(Act<ActionAddNote>(a => { a.bIsNumber = true; a.Number = (ePhoneNumber)1; }),
			Act<ActionAddNote>(a => a.Note = eNote.Wade),
			Act<ActionOpenNotebook>(a => { a.m_bShowContacts = true; a.willWait = true; }));

		Assert.True(PlayerMenus.GetMenuWithName("Notebook").IsOn());
		Assert.Equal(Notebook.eNotebookPage.ePageContacts, Notebook.CurrentPage);
		Assert.Equal(Utility.GetEnumDesc((ePhoneNumber)1), Button("btnNote1").label);
		Assert.False(Button("btnNote2").IsVisible);
		Assert.True(Notebook.IsNotebookOpen());

		Run(Act<ActionNotebookHide>(a => a.willWait = true));
		Assert.True(PlayerMenus.GetMenuWithName("Notebook").IsOff());
		Assert.False(Notebook.IsNotebookOpen());
	}

	[Fact]
	public void NotesAreAddedOnceReplacedInPlaceAndNotAddedBackAfterRemoval()
	{
		Notebook notebook = Setup();
		Run(Act<ActionAddNote>(a => a.Note = eNote.Wade), Act<ActionAddNote>(a => a.Note = eNote.Cocky),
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
		wade.GetComponent<TelvoraChar>().m_NotebookInquiry = TestGame.FlagList((ePuzzleFlag)40);
		ActionIsNotebookOpen check = Act<ActionIsNotebookOpen>(a => a.checkChar = wade);
		check.endings.AddRange(new[] { new ActionEnd(false), new ActionEnd(true) });
		Notebook notebook = Notebook.GetInstance();
		WriteNote write = PlayerMenus.GetMenuWithName("Notebook").RuntimeCanvas.gameObject.AddComponent<WriteNote>();
		write.Variables = write.GetComponent<Variables>();
		notebook.EditNoteActionList = ScriptableObject.CreateInstance<ActionListAsset>();
		notebook.EditNoteActionList.actions.Add(Act<ActionExecuteWaitableScript>(a => { a.WaitableScript = write; a.willWait = true; }));
		notebook.EditNoteActionList.actions.Add(Act<EndEdit>());
		Run(Act<ActionAddNote>(a => a.Note = eNote.Jimmy), Act<ActionOpenNotebook>(a => a.m_DialogChar = wade), check,
			Act<ActionAddNote>(a => a.Note = eNote.Church));
		Assert.False(Notebook.m_lNotes.Contains(eNote.Church));
		TestGame.Frames(300);
		Assert.Equal(new[] { eNote.Jimmy, eNote.Church }, Notebook.m_lNotes);
		Assert.Equal(18, Button("btnNote2").lineID);
		Assert.Equal(wade, notebook.GetDialogChar());

		Button("btnNote1").uiButton.OnPointerClick(new PointerEventData(EventSystem.current));
		TestGame.Frames(5);

		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.True(PlayerMenus.GetMenuWithName("Notebook").IsOn());
		Assert.Equal(0.4f, Button("btnNote1").TextColor.a, 3);
		Run(Act<ActionGreyOutNote>(a => { a.Note = eNote.Jimmy; a.Refresh = true; }));
		Assert.Equal(1f, Button("btnNote1").TextColor.a, 3);
	}
}
