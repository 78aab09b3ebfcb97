/*
 * Opens the notebook once per run. It opens on the last page shown if m_bOpenLast is set,
 * otherwise on the contacts page, or else on the notes page for m_DialogChar. With willWait it
 * keeps running until the Notebook menu is on, and Reset clears hasStarted.
 */
using UnityEngine;
using AC;

namespace AC
{
	[System.Serializable]
	public class ActionOpenNotebook : Action
	{
		public bool m_bShowContacts;
		public bool m_bOpenLast;
		public Char m_DialogChar;
		
		bool hasStarted;
		
		// Constructor
		public ActionOpenNotebook ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Notebook/Open Notebook";
			description = "Opens the notebook so Kathy can ask a character about different topics.";
		}
		
		override public float Run ()
		{
			if (!hasStarted)
			{
                Notebook notebook = Notebook.GetInstance();

                if (notebook)
                {
                    // m_bOpenLast takes precedence over m_bShowContacts, and the contacts page is
                    // opened with no character.
                    if (m_bOpenLast)
                    {
                        notebook.ShowLast();
                    }
                    else if (m_bShowContacts)
                    {
                        notebook.Show(Notebook.eNotebookPage.ePageContacts, null);
                    }
                    else
                    {
                        notebook.Show(Notebook.eNotebookPage.ePageNotes, m_DialogChar);
                    }
                }

                hasStarted = true;
			}
			
			// This waits for the menu to be on, where ActionNotebookHide waits for it to be off.
			isRunning = willWait && !PlayerMenus.GetMenuWithName ("Notebook").IsOn ();
			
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
