/*
 * Saves the game from the save menu. It writes over the slot stored in the SelectedSaveSlot
 * variable, or makes a new save when that slot is -1. Each save uses the screenshot that the
 * sibling ShowSaveGame captured. Success and failure arrive later through AC event subscriptions
 * held while enabled, and each result triggers its own CallAL, as does the wait display shown
 * first.
 */
using AC;
using UnityEngine;

public class SaveGame : MonoBehaviour
{
    public AC.Variables Variables;
    public CallAL OnSaveSuccessful;
    public CallAL OnSaveFailed;
    public CallAL ShowSaveWait;

    public MenuTranslatableLine UnnamedSaveName;
    private ShowSaveGame showSaveGame;

    public void OnEnable()
    {
        AC.EventManager.OnFinishSaving += OnFinishSaving;
        AC.EventManager.OnFailSaving += OnFail;
    }

    public void OnDisable()
    {
        AC.EventManager.OnFinishSaving -= OnFinishSaving;
        AC.EventManager.OnFailSaving -= OnFail;
    }

    void Start()
    {
        // Must be on the same GameObject. Save depends on it for the screenshot, so Save cannot
        // run before Start.
        showSaveGame = GetComponent<ShowSaveGame>();
    }

    public void Save()
    {
        ShowSaveWait.Call("Saving game");

        if (Variables.GetVariable("SelectedSaveSlot").IntegerValue != -1)
        {
            SaveOver();
        }
        else
        {
            SaveNew();
        }
    }

    private void SaveNew()
    {
        var saveName = Variables.GetVariable("SaveName").TextValue;

        if (string.IsNullOrEmpty(saveName))
            saveName = UnnamedSaveName.GetTranslation();

        SaveSystem.SaveNewGame(true, saveName, showSaveGame.GetGeneratedScreenshot());
    }

    private void SaveOver()
    {
        var saveName = Variables.GetVariable("SaveName").TextValue;

        SaveSystem.SaveGame(Variables.GetVariable("SelectedSaveSlot").IntegerValue, -1, false, true, saveName, showSaveGame.GetGeneratedScreenshot());
    }

    void OnFinishSaving(SaveFile saveFile)
    {
        OnSaveSuccessful.Call("Save successful");
    }

    void OnFail(int saveid, string message)
    {
        // The message is stored before the failure CallAL runs, so whatever it shows can read
        // SaveError.
        Variables.GetVariable("SaveError").TextValue = message;
        OnSaveFailed.Call("Save failed");
    }
}
