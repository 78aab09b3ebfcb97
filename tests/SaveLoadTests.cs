/*
 * Builds the save/load menu object by hand and checks the round trips it supports. The components
 * share one Variables object for mode, selected slot, name and error. Each callback list solves
 * its own puzzle flag, so a test can tell which one ran. Further tests cover saving, overwriting,
 * loading into an empty slot and deleting. They also check that Remember components and static
 * notebook and location data come back after a load, and that the saves list scrolls to follow a
 * controller highlight.
 */
using System.IO;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveLoadTests
{
	// The SaveLoad menu's scene object, as the menu prefab holds it.
	static GameObject SaveLoadMenu(string mode)
	{
		GameObject go = new GameObject("SaveLoadUI");
		go.SetActive(false);
		// The names come as one space-separated string, and each becomes a variable that every
		// component below reads and writes.
		Variables vars = TestGame.Vars(go, "Mode SelectedSaveSlot SaveName SaveError SaveDay SaveDateTime SelectedIsAutoSave IsDeletingSave");
		vars.GetVariable("Mode").TextValue = mode;
		// -1 marks that no slot is selected; selecting an empty slot sets it back to -1.
		vars.GetVariable("SelectedSaveSlot").IntegerValue = -1;
		SaveGameScreenshot shot = go.AddComponent<SaveGameScreenshot>();
		shot.Image = new GameObject("Shot").AddComponent<RawImage>();
		shot.Border = new GameObject("Border", typeof(RectTransform)).AddComponent<GridLayoutGroup>();
		// The screenshot is fitted inside 400 by 300 while keeping its aspect ratio, so a 16:9
		// capture comes out at 400 by 225, as the first test checks.
		shot.MaxSize = new Vector2Int(400, 300);
		ShowSaveGame show = go.AddComponent<ShowSaveGame>();
		show.Variables = vars;
		show.SaveGameScreenshot = shot;
		show.OnTextsChanged = go.AddComponent<CallAL>();
		show.OnResetSaveText = go.AddComponent<CallAL>();
		SaveGame save = go.AddComponent<SaveGame>();
		save.Variables = vars;
		save.ShowSaveWait = go.AddComponent<CallAL>();
		save.OnSaveSuccessful = go.AddComponent<CallAL>();
		// Each callback list solves its own flag, 1 for save success and 2 for load failure, so
		// the tests can tell which path ran.
		save.OnSaveSuccessful.ALToRun = TestGame.FlagList((ePuzzleFlag)1);
		save.OnSaveFailed = go.AddComponent<CallAL>();
		save.UnnamedSaveName = go.AddComponent<MenuTranslatableLine>();
		save.UnnamedSaveName.Line = "Unnamed";
		LoadGame load = go.AddComponent<LoadGame>();
		load.Variables = vars;
		load.OnLoadFailed = go.AddComponent<CallAL>();
		load.OnLoadFailed.ALToRun = TestGame.FlagList((ePuzzleFlag)2);
		go.AddComponent<DeleteGame>().Variables = vars;
		// The object is activated only after all wiring, so every component wakes with its
		// references set. One frame then lets ShowSaveGame fill in the current slot.
		go.SetActive(true);
		TestGame.Frames(1);
		return go;
	}

	static string Var(GameObject ui, string label) => ui.GetComponent<Variables>().GetVariable(label).TextValue;

	// The notebook's own restore on load needs its menu's canvas (see NotebookTests).
	static void NoNotebook()
	{
		TestGame.Start().GetComponent<Notebook>().enabled = false;
	}

	[Fact]
	public void SavedGameLoadsBackAndCallsTheLoadedList()
	{
		NoNotebook();
		GameObject ui = SaveLoadMenu("Save");
		// Flag 3 is the sign that the loaded-game list ran.
		ui.AddComponent<CallALOnSaveLoaded>().ALToRun = TestGame.FlagList((ePuzzleFlag)3);
		// Global 0 is 3 when saving and 5 just before loading, so reading 3 afterwards shows the
		// load replaced it.
		GlobalVariables.SetIntegerValue(0, 3);

		TestGame.Send(ui, "Save");
		Assert.True(PuzzleFlags.IsSolved(1));
		// SaveName is empty, so the label falls back to UnnamedSaveName.
		Assert.Equal("Unnamed", SaveSystem.GetSaveSlotLabel(0));
		Assert.NotNull(ui.GetComponent<SaveGameScreenshot>().Image.texture);
		Assert.Equal(new Vector2(400, 225), ui.GetComponent<SaveGameScreenshot>().Border.GetComponent<RectTransform>().sizeDelta);

		GlobalVariables.SetIntegerValue(0, 5);
		ui.GetComponent<LoadGame>().Load(0);
		// Loading takes a few frames before the values and the loaded list are in place.
		TestGame.Frames(3);
		Assert.Equal(3, GlobalVariables.GetIntegerValue(0));
		Assert.True(PuzzleFlags.IsSolved(3));
	}

	[Fact]
	public void SelectingASlotShowsItAndSavingOverKeepsOneFile()
	{
		TestGame.Start();
		SaveSystem.SaveNewGame(true, "First", null);
		GameObject ui = SaveLoadMenu("Load");
		ShowSaveGame show = ui.GetComponent<ShowSaveGame>();
		Assert.Equal("First", Var(ui, "SaveName"));
		Assert.Equal(1, GlobalVariables.GetIntegerValue(0));

		// Slot 3 holds no save, so the name clears and the selection goes back to -1.
		show.SelectSave(3);
		Assert.Equal("", Var(ui, "SaveName"));
		Assert.Equal(-1, ui.GetComponent<Variables>().GetVariable("SelectedSaveSlot").IntegerValue);

		show.SelectSave(0);
		ui.GetComponent<Variables>().GetVariable("SaveName").TextValue = "Renamed";
		// Saving with slot 0 selected overwrites that save: the count stays at 1 and the label
		// takes the new name.
		TestGame.Send(ui, "Save");
		Assert.Equal(1, KickStarter.saveSystem.GetNumSaves(true));
		Assert.Equal("Renamed", SaveSystem.GetSaveSlotLabel(0));
	}

	[Fact]
	public void LoadingAnEmptySlotFailsAndDeleteRemovesTheSelectedSave()
	{
		TestGame.Start();
		SaveSystem.SaveNewGame(true, "Only", null);
		GameObject ui = SaveLoadMenu("Load");

		// Slot 2 is empty, so the failure list runs (flag 2) and SaveError names the slot.
		ui.GetComponent<LoadGame>().Load(2);
		TestGame.Frames(3);
		Assert.True(PuzzleFlags.IsSolved(2));
		Assert.Equal("No save in slot 2", Var(ui, "SaveError"));

		// Delete works on the selected save and leaves IsDeletingSave false afterwards.
		TestGame.Send(ui, "DeleteSave");
		Assert.False(SaveSystem.DoesSaveExist(1));
		Assert.False(ui.GetComponent<Variables>().GetVariable("IsDeletingSave").BooleanValue);
	}

	[Fact]
	public void PreparationOpensTheSaveLoadMenuWithoutAutoSaves()
	{
		TestGame.Start();
		Menu pause = PlayerMenus.GetMenuWithName("Pause");
		pause.TurnOn(false);
		GameObject go = new GameObject("Prep");
		go.AddComponent<SceneSettings>();
		go.AddComponent<SaveLoadPreparation>().ShowSavesLoadWait = go.AddComponent<CallAL>();

		// Opening for slot 0 must show the SaveLoad menu and close Pause without leaving it in a
		// long operation. It must also hide auto saves.
		go.GetComponent<SaveLoadPreparation>().LoadSaves(0);
		TestGame.Frames(2);

		Assert.True(PlayerMenus.GetMenuWithName("SaveLoad").IsOn());
		Assert.True(pause.IsOff());
		Assert.False(pause.isRunningLongOperation);
		Assert.True(KickStarter.saveSystem.HideAutoSaves);
	}

	[Fact]
	public void RememberComponentsRestoreTheirObjects()
	{
		NoNotebook();
		GameObject door = new GameObject("Door");
		// Each Remember component needs its own constantID so that saved data finds its object
		// again on load.
		door.AddComponent<RememberEnabled>().constantID = 1;
		Image image = new GameObject("Image").AddComponent<Image>();
		image.sprite = AssetLoader.RetrieveSprites("Open");
		image.gameObject.AddComponent<RememberImage>().constantID = 2;
		SpriteRenderer tint = new GameObject("Tint").AddComponent<SpriteRenderer>();
		tint.color = Color.red;
		tint.gameObject.AddComponent<RememberTint>().constantID = 3;
		RememberText text = new GameObject("Text").AddComponent<Text>().gameObject.AddComponent<RememberText>();
		text.constantID = 4;
		text.MenuName = "DisplayBottom";
		text.LabelName = "TextBottom";
		MenuLabel label = (MenuLabel)PlayerMenus.GetElementWithName("DisplayBottom", "TextBottom");
		label.label = "Saved";
		GameObject poster = new GameObject("Poster");
		poster.SetActive(false);
		poster.AddComponent<TranslatedImage>().Translations = new TranslationImages { english = AssetLoader.RetrieveSprites("PosterEn") };
		poster.AddComponent<RememberTranslatedImage>().constantID = 5;
		poster.SetActive(true);
		Char kathy = new GameObject("Kathy").AddComponent<Char>();
		kathy.portraitIcon.texture = new Texture2D(1, 1) { name = "Happy" };
		kathy.gameObject.AddComponent<RememberPortrait>().constantID = 6;
		SaveSystem.SaveNewGame(true, "R", null);

		// Every remembered state is changed after saving, so each assertion below passes only if
		// the load restored it.
		door.SetActive(false);
		image.sprite = null;
		tint.color = Color.white;
		label.label = "Changed";
		poster.GetComponent<TranslatedImage>().Translations = new TranslationImages();
		kathy.portraitIcon.texture = null;
		// The checks follow straight after this call, so the load applies remembered data before
		// it returns.
		SaveSystem.LoadGame(0);

		Assert.True(door.activeSelf);
		Assert.Equal("Open", image.sprite.name);
		Assert.Equal(Color.red, tint.color);
		Assert.Equal("Saved", label.label);
		Assert.Equal("PosterEn", poster.GetComponent<TranslatedImage>().sprite.name);
		Assert.Equal("Happy", kathy.portraitIcon.texture.name);
	}

	[Fact]
	public void NotebookAndLocationsComeBackInANewRun()
	{
		NoNotebook();
		// These lists are static, so Restart empties them, and the load must refill them in the
		// same order.
		Notebook.m_lNotes.AddRange(new[] { eNote.Wade, eNote.TeenageGirl });
		Notebook.m_lPhoneNumbers.Add((ePhoneNumber)2);
		LocationHandler.lLocations[4].bUnlocked = true;
		LocationHandler.lLocations[6].bGreyedOut = true;
		SaveSystem.SaveNewGame(true, "G", null);

		TestGame.Restart().GetComponent<Notebook>().enabled = false;
		Assert.Empty(Notebook.m_lNotes);
		SaveSystem.LoadGame(0);

		Assert.Equal(new[] { eNote.Wade, eNote.TeenageGirl }, Notebook.m_lNotes);
		Assert.Equal(new[] { (ePhoneNumber)2 }, Notebook.m_lPhoneNumbers);
		Assert.True(LocationHandler.lLocations[4].bUnlocked);
		Assert.True(LocationHandler.lLocations[6].bGreyedOut);
	}

	[Fact]
	public void SavesListScrollsToTheSaveHighlightedByController()
	{
		TestGame.Start();
		// Controller input makes the list follow the EventSystem's selection.
		KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
		new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
		GameObject list = new GameObject("Saves", typeof(ScrollRect));
		MenuSavesList saves = (MenuSavesList)PlayerMenus.GetElementWithName("SaveLoad", "SavesList");
		SaveGameButton[] buttons = new SaveGameButton[3];
		for (int i = 0; i < 3; i++)
		{
			buttons[i] = TestGame.Child(list, "Save" + i, typeof(Image)).AddComponent<SaveGameButton>();
			buttons[i].SetSaveIndex(saves, i);
		}
		list.AddComponent<FocusSelectedSave>();
		TestGame.Frames(1);
		// With three saves, index i scrolls to 1 − i/2. With nothing selected the list stays at
		// the top (1); index 2 gives 0 and index 1 gives 0.5.
		Assert.Equal(1f, list.GetComponent<ScrollRect>().verticalNormalizedPosition);

		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(buttons[2].gameObject);
		TestGame.Frames(1);
		Assert.True(buttons[2].IsSaveHighlighted);
		Assert.Equal(0f, list.GetComponent<ScrollRect>().verticalNormalizedPosition);

		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(buttons[1].gameObject);
		TestGame.Frames(1);
		Assert.Equal(.5f, list.GetComponent<ScrollRect>().verticalNormalizedPosition);
	}
}
