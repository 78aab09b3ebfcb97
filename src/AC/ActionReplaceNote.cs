/*
 * Swaps NoteOld for NoteNew in the notebook through the ActionAddNote machinery, with instant
 * forwarded to the presentation data.
 */
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public class ActionReplaceNote : ActionAddNote
	{
		
		public eNote NoteOld;
		public eNote NoteNew;

		public ActionReplaceNote ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Notebook/Replace Note";
			description = "Replaces a note with another.";
		}
		
		
		protected override void RunNoteAction (bool instant = false)
		{
			notebook.ReplaceNote (NoteOld, NoteNew, PresentationData (instant));
		}
	
	}

}
