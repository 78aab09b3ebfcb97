/*
 * Opens the save/load menu after the save files have been gathered. A wait menu covers the gap,
 * and the pause menu's isRunningLongOperation flag keeps the paused backdrop up until the
 * save/load menu has faded in.
 */
using System.Threading.Tasks;
using AC;
using UnityEngine;

public class SaveLoadPreparation : MonoBehaviour
{
    public CallAL ShowSavesLoadWait;

    public async void LoadSaves(int withAutoSaves) //1 = yes; 0 = no
    {
        var saveLoad = PlayerMenus.GetMenuWithName("SaveLoad");
        if(saveLoad.GetElementWithName("SavesList") is not MenuSavesList saveList)
            return;

        // The game is put into the Cutscene state, and this method does not restore it.
        KickStarter.stateHandler.gameState = GameState.Cutscene;
        var pause = PlayerMenus.GetMenuWithName("Pause");
        pause.isRunningLongOperation = true;
        if (!KickStarter.sceneSettings.IsMenuScene())
            pause.TurnOff(true, 0);
        
        saveList.HideAutoSaves = withAutoSaves == 0;
        KickStarter.saveSystem.HideAutoSaves = saveList.HideAutoSaves;
        ShowSavesLoadWait.Call("Showing wait menu");
        await KickStarter.saveSystem.GatherSaveFiles();
        PlayerMenus.GetMenuWithName("SavesLoadWait").TurnOff(true, 0);
        saveLoad.TurnOn(true, 0);
        // Waits out the fade-in. A fadeSpeed of 0.5 gives 500 ms, after which the backdrop flag is
        // released.
        await Task.Delay((int) (saveLoad.fadeSpeed * 1000));
        pause.isRunningLongOperation = false;
    }
}
