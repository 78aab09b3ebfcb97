/*
 * Loads a given save or the most recent one. When a load fails, it writes the message into the
 * "SaveError" variable and calls OnLoadFailed.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class LoadGame : MonoBehaviour {

	public AC.Variables Variables;
	public CallAL OnLoadFailed;

	public void OnEnable()
    {
		// Without an OnLoadFailed target the handler is never attached, and the removal in
		// OnDisable then does nothing.
		if (OnLoadFailed != null)
        {
            EventManager.OnFailLoading += OnFail;
		}
	}

	public void OnDisable()
    {
		EventManager.OnFailLoading -= OnFail;
	}

	public void Load(int slotID)
    {
		SaveSystem.LoadGame(slotID);
	}
	public void LoadLatest()
    {
		SaveSystem.ContinueGame();
	}

	private void OnFail(int saveid, string message)
    {
		Variables.GetVariable("SaveError").TextValue = message;
		OnLoadFailed.Call("Load failed");
	}
}
