/*
 * Fills the save/load menu's variables and preview for the current mode. In Save mode it captures
 * a new screenshot asynchronously, and SaveGame later uses it. In any other mode it waits for the
 * save files to finish gathering and selects the first slot. SelectSave maps a visible slot to an
 * absolute index through the saves list's offset. It then copies that save's name, day, time,
 * screenshot and autosave flag into variables, or clears them when the index is past the last
 * save, and signals the change through a CallAL.
 */
using AC;
using UnityEngine;

public class ShowSaveGame : MonoBehaviour
{
	public SaveGameScreenshot SaveGameScreenshot;
	public AC.Variables Variables;
	public CallAL OnTextsChanged;
	public CallAL OnResetSaveText;

	private bool hasStarted;
	private Texture2D lastScreenshot;

	void OnEnable()
	{
		// Until Start runs, enabling does nothing, so the first display happens once in Start.
		if (!hasStarted)
			return;

		ShowSave();
	}

	void Start ()
	{
		hasStarted = true;
		ShowSave();
    }

	private void ShowSave()
	{
		if (Variables.GetVariable("Mode").TextValue == "Save")
		{
			PerformScreenshot();

			if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
				ControllerDeselectSave();
		}
		else
		{
			LoadFirstSaveData();
		}
	}

	private void PerformScreenshot()
	{
		if(lastScreenshot != null)
			Destroy(lastScreenshot);
		KickStarter.saveSystem.CreateScreenshot(SetCreatedScreenshot);
	}

	private void SetCreatedScreenshot(Texture2D screenshot)
	{
		lastScreenshot = screenshot;
		LoadGeneratedScreenshot();
	}

	public void LoadFirstSaveData()
	{
		StartCoroutine(LoadFirstSaveDataRoutine());
	}

	private System.Collections.IEnumerator LoadFirstSaveDataRoutine()
	{
		while (KickStarter.saveSystem.IsGatheringSaveFiles)
			yield return null;
		SelectSave(0);
	}

	public void SelectSave(int saveSlot)
	{
		// The index the saves list exposes is offset-adjusted, so SelectedSaveSlot holds the
		// absolute save index.
		var offsetSlot = GetOffsetSlotID(saveSlot);

		var selectedSlotVar = Variables.GetVariable("SelectedSaveSlot");
		// With a controller in Save mode, picking the already-selected slot deselects it instead.
		// SelectedSaveSlot is left unchanged and OnTextsChanged is not called.
		if(KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController 
		   && offsetSlot == selectedSlotVar.IntegerValue
		   && Variables.GetVariable("Mode").TextValue == "Save")
		{
			ControllerDeselectSave();
			return;
		}
		
		selectedSlotVar.IntegerValue = offsetSlot;
		
		var savesList = PlayerMenus.GetElementWithName("SaveLoad", "SavesList") as MenuSavesList;
		if (savesList == null)
			return;
		// Autosaves are counted only if the list shows them.
		if (KickStarter.saveSystem.GetNumSaves(!savesList.HideAutoSaves) > offsetSlot)
		{
			Variables.GetVariable("SaveName").SetStringValue(SaveSystem.GetSaveSlotLabel(offsetSlot));
			selectedSlotVar.SetValue(offsetSlot);
			Variables.GetVariable("SaveDay").SetValue(SaveSystem.GetSaveSlotInGameDay(offsetSlot));

			var saveDateTime = SaveSystem.GetSaveSlotDateTime(offsetSlot);
			Variables.GetVariable("SaveDateTime").SetStringValue(saveDateTime.GetTimeInLanguageFormat());

			var screenshot = SaveSystem.GetSaveSlotScreenshot(offsetSlot);
			this.SaveGameScreenshot.SetScreenshot(screenshot);

			savesList.SetSelected(offsetSlot);
			
			Variables.GetVariable("SelectedIsAutoSave").BooleanValue = SaveSystem.IsAutoSave(offsetSlot);
		}
		else
		{
			Variables.GetVariable("SaveName").SetStringValue("");
			// -1 marks "no save selected", which SaveGame reads as a new save.
			selectedSlotVar.SetValue(-1);
			Variables.GetVariable("SaveDay").SetValue(-1);
			Variables.GetVariable("SaveDateTime").SetStringValue("");
			this.SaveGameScreenshot.SetScreenshot(null);
			KickStarter.playerMenus.FindFirstSelectedElement();
		}

		OnTextsChanged.Call("Save texts changed");
	}

	private int GetOffsetSlotID(int slotID)
	{
		// -1 passes through unshifted. Other slots shift by the list's scroll offset, so slot 2
		// with offset 3 becomes 5.
		if (slotID == -1)
			return slotID;
		var savesList = PlayerMenus.GetElementWithName("SaveLoad", "SavesList") as MenuSavesList;
		slotID += savesList != null ? savesList.GetOffset() : 0;

		return slotID;
	}

	public void ControllerDeselectSave()
	{
		// Uses the current local time, formatted for the language, as the proposed name of a new
		// save.
		Variables.GetVariable("SaveName").TextValue = System.DateTime.Now.GetTimeInLanguageFormat();
		OnResetSaveText.Call("Save deselected by controller");
	}

	public void DeselectSaves()
	{
		if (PlayerMenus.GetElementWithName("SaveLoad", "SavesList") is MenuSavesList savesList)
		{
			savesList.SetSelected(-1);
		}
	}

	public void LoadGeneratedScreenshot()
	{
		SaveGameScreenshot.SetScreenshot(lastScreenshot);
	}

	public Texture2D GetGeneratedScreenshot()
	{
		return lastScreenshot;
	}
}
