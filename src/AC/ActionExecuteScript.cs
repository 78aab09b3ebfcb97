/*
 * Calls a named method on linkedObject through Unity's SendMessage and passes this action as the
 * argument. m_bHasRun ensures the message is sent only once per run, and Reset clears it so that a
 * later run sends it again.
 */
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public class ActionExecuteScript : Action
	{
		
		Hotspot m_Hotspot;
		public GameObject linkedObject;
		public string FuncName;
		
		bool m_bHasRun = false;

		public ActionExecuteScript ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Custom;
			title = "Execute Script";
			description = "Launches a custom script.";
		}
		
		override public float Run ()
		{
			// On the first call with no linked object, the action ends at once and nothing is
			// sent.
			if (!m_bHasRun)
			{
				if (linkedObject != null)
				{
					m_bHasRun = true;
					isRunning = true;
					linkedObject.SendMessage(this.FuncName, this);
				}
				else
				{
					return 0f;
				}
			}
			
			// After the message has been sent, every later call returns 0.1 without sending it
			// again.
			return 0.1f;
		}
		
		
		override public void Skip ()
		{
			if (linkedObject)
			{
				linkedObject.SendMessage("OnSkip", this);
				// OnSkip is sent first, and the method call itself is sent only if Run has not
				// marked the action as running.
				if (!isRunning)
				{
					linkedObject.SendMessage(this.FuncName, this);
				}
			}
		}


		override public void Reset (ActionList actionList)
		{
			base.Reset (actionList);
			m_bHasRun = false;
		}
		
	}

}
