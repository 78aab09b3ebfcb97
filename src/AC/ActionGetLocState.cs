using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionGetLocState : ActionCheckMultiple
	{
		
		public int iLocation;
		/// <summary>
		/// Order matters: the values are cast to output indices 0, 1 and 2.
		/// </summary>
		public enum eLocState { Enabled, Disabled, GreyedOut };

		
		// Constructor
		public ActionGetLocState ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Scene;
			title = "Fast Travel/Check Status";
			description = "Queries the status of a fast travel location.";
		}

		public override ActionEnd End (List<Action> actions)
		{
			// A greyed-out location goes to the Disabled output and a locked one to the GreyedOut
			// output, so the output names do not match the states.
			if (LocationHandler.lLocations[iLocation].bGreyedOut)
				return (ProcessResult ((int)eLocState.Disabled, actions));
			else if (LocationHandler.lLocations[iLocation].bUnlocked)
				return (ProcessResult ((int)eLocState.Enabled, actions));	
			else
				return (ProcessResult ((int)eLocState.GreyedOut, actions));	
		}

	}
}
