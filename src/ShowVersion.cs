/*
 * Writes a version label built from the text after the first '#' in Application.version, and adds
 * "Demo" when the IsDemo global variable is true. Update shows the label only in menu scenes.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class ShowVersion : MonoBehaviour
{
    Text versionText;

    void Start ()
    {
        var revision = Application.version;
        if (!revision.Contains("#"))
            revision = "#0000";

        versionText = GetComponent<Text>();
        versionText.text = "v. 1.0.0." + revision.Split('#')[1] + " " + GetDemoText();
    }
	
	void Update ()
    {
        versionText.enabled = KickStarter.sceneSettings.IsMenuScene();
    }

    private static string GetDemoText()
    {
        var demoVariable = GlobalVariables.GetVariable("IsDemo");
        return demoVariable != null && demoVariable.BooleanValue ? "Demo" : "";
    }
}
