/*
 * A branching action with five outputs, chosen by the in-game day stored in global integer
 * variable 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace AC
{
	[System.Serializable]
	public class ActionDaySwitch : ActionCheckMultiple
	{

		public ActionDaySwitch()
		{
			this.isDisplayed = true;
			category = ActionCategory.Scene;
			title = "Day Check";
			description = "Branches in-game days into separate outputs.";
			numSockets = 5;
		}


		override public float Run()
		{
			return 0f;
		}
		
		override public ActionEnd End(List<Action> actions)
		{
			// Days count from one, so day 1 goes to output 0 and day 5 to output 4.
			return ProcessResult(GlobalVariables.GetIntegerValue(0, true) - 1, actions);
		}
	}

}
