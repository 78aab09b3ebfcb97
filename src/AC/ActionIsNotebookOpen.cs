/*
 * Branches to socket 0 when the notebook is open and, if a character is set, the notebook's dialog
 * character is that character; otherwise it takes socket 1. AssignValues resolves the character
 * from a parameter or from constantID, falling back to checkChar.
 */
using UnityEngine;
using AC;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionIsNotebookOpen : ActionCheckMultiple
	{
		public int constantID = 0;
		public int parameterID = -1;

		public bool bIsNumber;
		public eNote Note;
		public ePhoneNumber Number;
		public bool CheckSpecificCharacter;
		public Char checkChar;
		public Char runtimeChar;
		
		// Constructor
		public ActionIsNotebookOpen ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Notebook/Is Active";
			description = "Checks if the notebook is active.";
			numSockets = 2;
		}
		
		
		override public float Run ()
		{
			return 0f;
		}

		public override void AssignValues (List<ActionParameter> parameters)
		{
			// runtimeChar is rebuilt from the parameter, constantID or checkChar each time the
			// values are assigned.
			runtimeChar = AssignFile<Char> (parameters, parameterID, constantID, checkChar);
		}

		public override ActionEnd End (List<Action> actions)
		{
			// Compares runtimeChar, so a parameter-assigned character is used. A null runtimeChar
			// matches any dialog character.
			return (ProcessResult ((Notebook.IsNotebookOpen() && (runtimeChar == null || runtimeChar == Notebook.GetInstance().GetDialogChar())) ? 0 : 1, actions));
		}
		
		
		
	}


}
