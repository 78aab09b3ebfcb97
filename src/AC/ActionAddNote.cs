/*
 * An action that makes a note or phone number available in the notebook and stays running while
 * the notebook reports an edit in progress. On its first Run it fetches the notebook and submits
 * the note, with presentation options built from the inspector flags. It then checks IsEditingNote
 * on each call and calls EditCompleted once editing ends. Skip submits the note instantly if Run
 * never started, then calls EditCompleted. Reset clears the started flag and the notebook
 * reference so the action can run again from the start.
 */
using UnityEngine;

namespace AC
{
    [System.Serializable]
    public class ActionAddNote : Action
    {
        /// <summary>
        /// Chooses whether Number or Note is submitted; the other field is ignored.
        /// </summary>
        public bool bIsNumber = false;
        public eNote Note;
        public ePhoneNumber Number;

        public bool bShow;
        public bool bKeepOpen;
        public bool bChangingMoreNotes = false;

        public Char conversationCharacter = null;
        public int conversationCharacterID = 0;

        protected bool hasStarted;
        protected Notebook notebook;

        public ActionAddNote()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Notebook/Add Note";
			description = "Adds a notebook note.";
		}

        // Runs on start
        public override float Run()
        {
            // The note is submitted only once per run; later calls only check editing state.
            if (!hasStarted)
            {
                SetNotebook();
                RunNoteAction();

                hasStarted = true;
            }

            isRunning = notebook.IsEditingNote;

            if (isRunning)
            {
                // While the notebook is still editing, the action stays running and the list keeps
                // waiting on it.
                return -1f;
            }
            else
            {
                notebook.EditCompleted();
                return 0f;
            }
        }

        // Custom function
        protected virtual void RunNoteAction(bool instant = false)
        {
            if (bIsNumber)
            {
                notebook.MakeNoteAvailable(Number, PresentationData(instant));
            }
            else
            {
                notebook.MakeNoteAvailable(Note, PresentationData(instant));
            }
        }



        public override void Skip()
        {
            if (!hasStarted)
            {
                SetNotebook();
                RunNoteAction(instant: true);
            }

            // EditCompleted is called even when Skip follows a Run that already started, closing
            // any edit still open.
            notebook.EditCompleted();
        }

        // Generate note data
        protected Notebook.NotePresentation PresentationData(bool instant = false)
        {
            return new Notebook.NotePresentation
            {
                ShowAndWait = this.bShow,
                Instant = instant,
                KeepOpen = this.bKeepOpen,
                ChangingMoreNotes = this.bChangingMoreNotes,
                ConversationCharacter = this.conversationCharacter
            };
        }

        // Boiler plate bullshit
        private void SetNotebook()
        {
            notebook = Notebook.GetInstance();

            if (notebook == null)
            {
                Debug.LogError("Unable to retrieve notebook in ActionAddNote");
            }
        }
        public override void Reset(ActionList actionList)
        {
            hasStarted = false;
            notebook = null;
            base.Reset(actionList);
        }
    }
}
