/*
 * Sets a hotspot's prioritized flag to the chosen value, resolving the hotspot from its constant
 * ID first. A hotspot that cannot be found is skipped, and the action still returns the base Run
 * result.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	public class ActionPrioritizeHotspot : Action
	{
		public Hotspot hotspot;
		public bool prioritize;
		
		public int constantID = -1;
		
		public ActionPrioritizeHotspot ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Hotspot;
			title = "Set Prioritized";
			description = "Changes hotspot prioritization.";
		}
		
		public override void AssignValues (List<ActionParameter> parameters)
		{
			hotspot = AssignFile <Hotspot> (parameters, -1, constantID, hotspot);
		}
		
		public override float Run ()
		{
			if (hotspot != null)
			{
				hotspot.prioritized = prioritize;
			}
			
			return base.Run ();
		}
	}

}
