/*
 * Locks the inventory through ToggleInv until player control next resumes, and ends at once.
 */
using UnityEngine;
using System;

namespace AC
{
	[System.Serializable]
	public class ActionInvLock : Action
	{
		
		// Constructor
		public ActionInvLock ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Inventory;
			title = "Cutscene lock";
			description = "Locks the inventory until the control is resumed to the player next time.";
		}
		
		
		override public float Run ()
		{
			ToggleInv.LockInvUntilControlResumed();
			return 0;
		}
	}
}
