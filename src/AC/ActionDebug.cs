/*
 * An action that writes DebugString to the Unity console, prefixed with the name of the action
 * list's GameObject when one was assigned.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionDebug : Action
	{
		public string DebugString;
		private int DebugStringID = -1;
		private string parentName;

		public ActionDebug()
		{
			this.isDisplayed = true;
			category = ActionCategory.Custom;
			title = "Debug Log";
			description = "Writes a debug message to the console";
		}

		override public void AssignValues(List<ActionParameter> parameters)
		{
			DebugString = AssignString(parameters, DebugStringID, DebugString);
			
			base.AssignValues (parameters);
		}

		override public float Run ()
		{
			// For example, a list on an object named Door that logs "opened" prints "Door:
			// opened".
			if (!string.IsNullOrEmpty(parentName))
			{
				Debug.Log(parentName + ": " + DebugString);
			}
			else
			{
				Debug.Log(DebugString);
			}
			return 0f;
		}


		override public void AssignParentList (ActionList actionList)
		{
			// A null list leaves parentName unchanged, so the message keeps any earlier prefix or
			// has none.
			if (actionList != null)
			{
				parentName = actionList.gameObject.name;
			}
		}
	}

}
