/*
 * A branching action with three outputs, chosen by the string ControllerMapping.GetControllerType
 * returns: socket 0 for "Xbox", socket 1 for "Playstation", and socket 2 for anything else.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace AC
{

	public class ActionCheckControllerType : ActionCheckMultiple
	{
		public ActionCheckControllerType()
		{
			this.isDisplayed = true;
			category = ActionCategory.Engine;
			title = "Check Controller Type";
			description = "Branches depending which controller type is used.";
			numSockets = 3;
		}


		public override float Run()
		{
			return 0f;
		}
		
		public override ActionEnd End(List<Action> actions)
		{
			switch (ControllerMapping.GetControllerType())
			{
				case "Xbox":
					return ProcessResult(0, actions);
				case "Playstation":
					return ProcessResult(1, actions);
				// Any other string, or null, takes the third output.
				default:
					return ProcessResult(2, actions);
			}
		}
	}
}
