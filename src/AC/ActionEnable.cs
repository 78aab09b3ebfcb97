/*
 * An action that turns a GameObject on or off, optionally giving each of its descendants the same
 * state, and finishes in the same frame.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionEnable : Action
	{

		public int constantID;
		public GameObject obToAffect;
		protected GameObject runtimeObToAffect;

		public bool bEnabled;
		public bool affectChildren;

		public int parameterID = -1;

		public ActionEnable()
		{
			this.isDisplayed = true;
			category = ActionCategory.Object;
			title = "Enable or disable";
			description = "Enable or disable a game object.";
		}

			
		override public void AssignValues (List<ActionParameter> parameters)
		{
			// parameterID lets an action parameter supply the object in place of constantID or
			// obToAffect.
			runtimeObToAffect = AssignFile (parameters, parameterID, constantID, obToAffect);
		}

			
		override public float Run ()
		{
			// If no object is resolved, the action does nothing and still finishes.
			if (runtimeObToAffect != null)
			{
				runtimeObToAffect.SetActive (bEnabled);

				if (affectChildren)
				{
					// This includes the root itself and inactive children.
					Transform[] children = runtimeObToAffect.GetComponentsInChildren<Transform>(true);
					// Each descendant gets its own active flag set, so children that were switched
					// off separately are switched on too when enabling.
					foreach (Transform child in children)
					{
						child.gameObject.SetActive (bEnabled);
					}
				}
			}

			return 0f;
		}

	}

}
