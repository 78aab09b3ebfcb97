/*
 * Removes a notebook note using the setup and presentation of ActionAddNote. bIsNumber chooses
 * whether the note is identified by Number or by Note, and instant is passed into the presentation
 * data.
 */
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public class ActionRemoveNote : ActionAddNote
	{

		public ActionRemoveNote ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Notebook/Remove Note";
			description = "Removes a notebook note.";
		}
		
		
		protected override void RunNoteAction (bool instant = false)
		{
			if (bIsNumber)
			{
				notebook.RemoveNote (Number, PresentationData (instant));
			}
			else
			{
				notebook.RemoveNote (Note, PresentationData (instant));
			}
		}
	
	}

}
