/*
 * Resets the four volume sliders of the Options menu to the default volumes held by the settings
 * manager. It is called through OptionsSetting when defaults are restored.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class ResetVolumes : MonoBehaviour, OptionsSetting
{
   
    public void ResetToDefault()
    {
        GetSlider("MasterSlider").ChangeValue(KickStarter.settingsManager.defaultMasterVolume);
        GetSlider("SpeechSlider").ChangeValue(KickStarter.settingsManager.defaultSpeechVolume);
        GetSlider("MusicSlider").ChangeValue(KickStarter.settingsManager.defaultMusicVolume);
        GetSlider("SFXSlider").ChangeValue(KickStarter.settingsManager.defaultSfxVolume);
    }

    private static MenuSlider GetSlider(string sliderName)
    {
        return PlayerMenus.GetElementWithName("Options", sliderName) as MenuSlider;
    }
}
