/*
 * Branches on the note ID in Note, which a linked parameter may override. The socket is the first
 * index in lNotes that holds that ID, or lNotes.Count when none matches.
 */
using UnityEngine;
using AC;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionNotebookSwitch : ActionCheckMultiple
	{
		public bool bPhoneNumber;
		public int Note;
		
		public List<int> lNotes = new List<int>();
		public int parameterID;
		
		// Constructor
		public ActionNotebookSwitch ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Notebook/Branch All";
			description = "Branches all notes into separate outputs.";
			numSockets = 1;
			
			// The list starts with a single entry, note ID 0.
			lNotes.Add (0);
		}
		
		
		override public float Run ()
		{
			return 0f;
		}

		
		public override ActionEnd End (List<Action> actions)
		{
			// With lNotes {4, 7, 4}: Note 4 takes socket 0, because the earliest match wins, and
			// Note 9 takes socket 3.
			for( int i = 0; i < lNotes.Count; i++)
			{
				if( lNotes[i] == Note)
				{
					return (ProcessResult (i, actions));	
				}
			}

			return (ProcessResult (lNotes.Count, actions));
		}

		public override void AssignValues (List<ActionParameter> parameters)
		{
			ActionParameter parameter = GetParameterWithID (parameters, parameterID);
			if (parameter != null)
			{
				// The linked parameter replaces Note.
				Note = parameter.intValue;
			}
		}

	}

}
