/*
 * Branches to a socket chosen by the player action stored on a hotspot button. That button is the
 * first use button, or the inventory button at invID, with the unhandled-inventory button used
 * when invID is out of range.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionHotspotCheckPlayerAction : ActionCheckMultiple
	{

		public int constantID = 0;
		public int parameterID = -1;
		public AC.Hotspot hotspot;
		protected Hotspot runtimeHotspot;

		public CursorIcon icon;
		public InteractionType interactionType;
		public int invID;


		public ActionHotspotCheckPlayerAction ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Hotspot;
			title = "Check player action";
			description = "Branches execution based on current player action.";
			// The PlayerAction value, cast to int, is the socket index.
			numSockets = 4;

		}


		override public void AssignValues (List<ActionParameter> parameters)
		{
			runtimeHotspot = AssignFile<AC.Hotspot> (parameters, parameterID, constantID, hotspot);
		}
		
		
		override public float Run ()
		{
			// Run does no work; End reads the button when the branch is taken, so it sees the
			// setting at that moment.
			return 0;
		}


		public override ActionEnd End (List<Action> actions)
		{
			// Falls back to DoNothing when the interaction type is neither Use nor Inventory, or
			// when the hotspot or its use button is missing.
			PlayerAction _playerAction = PlayerAction.DoNothing;

			if (interactionType == InteractionType.Use && runtimeHotspot != null && runtimeHotspot.GetFirstUseButton () != null)
			{
				_playerAction = runtimeHotspot.GetFirstUseButton ().playerAction;
				
			}
			else if (interactionType == InteractionType.Inventory && runtimeHotspot != null)
			{
				// Any invID at or past the end of invButtons, for example 5 with 2 buttons, reads
				// the unhandled button.
				if (invID >= runtimeHotspot.invButtons.Count)
				{
					_playerAction = runtimeHotspot.unhandledInvButton.playerAction;
				}
				else
				{
					_playerAction = runtimeHotspot.invButtons[invID].playerAction;
				}
			}

			return (ProcessResult ((int) _playerAction, actions));
		}

	}

}
