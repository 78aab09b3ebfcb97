/*
 * Branches on whether a note or a phone number is available in the notebook. bIsNumber chooses
 * which field is checked; socket 0 means available and socket 1 means not.
 */
using UnityEngine;
using AC;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionIsNoteAvailable : ActionCheckMultiple
	{
		public bool bIsNumber;
		public eNote Note;
		public ePhoneNumber Number;
		
		// Constructor
		public ActionIsNoteAvailable ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Notebook/Is Note In Notebook";
			description = "Checks if a note is available.";
			numSockets = 2;
		}
		
		
		override public float Run ()
		{
			return 0f;
		}

		
		public override ActionEnd End (List<Action> actions)
		{
			Notebook notebook = Notebook.GetInstance ();
			
			// The value starts at 1, so a missing notebook instance takes the not-available
			// socket.
			int parameter = 1;
			
			if (notebook != null)
			{
				if (bIsNumber)
					parameter = (notebook.IsNoteAvailable (Number)) ? 0 : 1;
				else
					parameter = (notebook.IsNoteAvailable (Note)) ? 0 : 1;
			}
			
			return (ProcessResult (parameter, actions));
		}
		
		
		
	}
}
