/*
 * Greys out a notebook note, or refreshes it when Refresh is set. It calls SetGreyedOut on the
 * notebook instance with Note and ConstantID.
 */
using UnityEngine;
using System;

namespace AC
{
	[System.Serializable]
	public class ActionGreyOutNote : Action
	{

		public int ConstantID = -1;
		
		public bool Refresh;
		public eNote Note;
		
		public Char NoteChar;
		public bool bUseDialogChar;
		protected Notebook notebook;
		
		// Constructor
		public ActionGreyOutNote ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Notebook/Grey Out Note";
			description = "Greys out or refreshes a notebook note.";
		}
		
		override public float Run ()
		{
			SetNotebook();

            // The third argument is true to grey the note out and false to refresh it.
            notebook.SetGreyedOut(Note, ConstantID, !Refresh);

            return 0f;
		}
		
		void SetNotebook()
		{
			notebook = Notebook.GetInstance();
			if (notebook == null)
			{
				Debug.LogError ("Unable to retrieve notebook in ActionGreyOutNote");
			}
		}
		
	}
}
