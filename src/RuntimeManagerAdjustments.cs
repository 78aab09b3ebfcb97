using UnityEngine;
using AC;

public class RuntimeManagerAdjustments : MonoBehaviour
{
	private void Start()
	{
		// Speech stays on screen until skipped when this global is true.
		var displayForever = AC.GlobalVariables.GetVariable("NoSpeechTimeout");
		if (displayForever != null)
			KickStarter.speechManager.displayForever = displayForever.BooleanValue;
	}
}
