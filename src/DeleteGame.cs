/*
 * Deletes the save slot named by the global "SelectedSaveSlot" variable. It holds the
 * "IsDeletingSave" variable true from the request until the save system raises its delete event.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class DeleteGame : MonoBehaviour {

	public Variables Variables;

    private int SelectedSaveSlot
    {
        get
        {
			return Variables.GetVariable("SelectedSaveSlot").IntegerValue;
		}
    }

	private bool IsDeletingSave
    {
        set
        {
			Variables.GetVariable("IsDeletingSave").BooleanValue = value;
		}
    }

	public void OnEnable () {
		// The handler is attached only while the component is enabled. If the object is disabled
		// before the event arrives, the flag stays true.
		EventManager.OnDeleteSave += OnSaveDeleted;
	}

	public void OnDisable () {
		EventManager.OnDeleteSave -= OnSaveDeleted;
	}

	public void DeleteSave () {
		this.IsDeletingSave = true;
		KickStarter.saveSystem.DeleteSave(this.SelectedSaveSlot);
	}

	void OnSaveDeleted(){
		this.IsDeletingSave = false;
    }
}
