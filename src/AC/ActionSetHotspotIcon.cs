/*
 * Assigns a sprite as a hotspot's custom controller icon. AssignValues resolves runtimeHotspot
 * from hotspot and constantID, and Run changes it only if one was found, leaving the editor
 * reference untouched.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	public class ActionSetHotspotIcon : Action
	{
		public Hotspot hotspot;
		public Hotspot runtimeHotspot;

		public Sprite icon;

		public int constantID = -1;

		public ActionSetHotspotIcon ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Hotspot;
			title = "Change Controller Icon";
			description = "Changes the icon used for controller aiming.";
		}

		public override void AssignValues (List<ActionParameter> parameters)
		{
			runtimeHotspot = AssignFile <Hotspot> (parameters, -1, constantID, hotspot);
		}

		public override float Run ()
		{
			if (runtimeHotspot != null)
			{
				runtimeHotspot.customControllerIcon = icon;
			}
			return base.Run ();
		}
	}

}
