/*
 * Closes the notebook once per run, passing runActionList to Hide. With willWait, it keeps running
 * until the Notebook menu reports that it is off, and Reset clears hasStarted so the next run
 * closes it again.
 */
using UnityEngine;
using AC;

namespace AC
{
	[System.Serializable]
	public class ActionNotebookHide : Action
	{

		public bool runActionList;
		
		bool hasStarted;

		// Constructor
		public ActionNotebookHide ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Notebook/Close Notebook";
			description = "Closes the notebook.";
		}
		
		override public float Run ()
		{
			if (!hasStarted)
			{
                Notebook notebook = Notebook.GetInstance();

                // With no notebook instance, Hide is skipped but hasStarted is still set.
                if (notebook)
                {
                    notebook.Hide(runActionList);
                }

                hasStarted = true;
			}

            // The menu state is checked on every call, so the action waits for the closing to
            // finish.
            isRunning = willWait && !PlayerMenus.GetMenuWithName("Notebook").IsOff();

            if (isRunning)
			{
				return -1f;
			}
			return 0f;
		}

		
		override public void Reset (ActionList actionList)
		{
			hasStarted = false;
			base.Reset (actionList);
		}

		
	}

}
