/*
 * Releases the inventory cutscene lock by calling ToggleInv.ResetInvLock, and ends at once.
 */
using UnityEngine;
using System;

namespace AC
{
	[System.Serializable]
	public class ActionInvUnlock : Action
	{
		
		// Constructor
		public ActionInvUnlock ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Inventory;
			title = "Cutscene release";
			description = "Resets a cutscene lock that was previously set.";
		}
		
		override public float Run ()
		{
			ToggleInv.ResetInvLock();
			return 0;
		}

	}
}
