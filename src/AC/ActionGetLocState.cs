/*
 * Branches on the state of the fast travel location at iLocation in LocationHandler.lLocations. It
 * takes socket 2 if the location is greyed out, socket 0 if it is unlocked, and socket 1
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionGetLocState : ActionCheckMultiple
	{
		
		public int iLocation;
		/// <summary>
		/// The enum values give the socket indices: Enabled 0, Disabled 1, GreyedOut 2.
		/// </summary>
		public enum eLocState { Enabled, Disabled, GreyedOut };

		
		// Constructor
		public ActionGetLocState ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Scene;
			title = "Fast Travel/Check Status";
			description = "Queries the status of a fast travel location.";
			numSockets = 3;
		}

		public override ActionEnd End (List<Action> actions)
		{
			// Greyed out is checked first, so a location with both flags set takes socket 2, not
			// socket 0.
			if (LocationHandler.lLocations[iLocation].bGreyedOut)
				return (ProcessResult ((int)eLocState.GreyedOut, actions));
			else if (LocationHandler.lLocations[iLocation].bUnlocked)
				return (ProcessResult ((int)eLocState.Enabled, actions));	
			else
				return (ProcessResult ((int)eLocState.Disabled, actions));	
		}

	}
}
