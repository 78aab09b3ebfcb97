/*
 * Sends a message with no argument to a GameObject chosen at runtime. AssignValues resolves
 * RuntimeScriptObject from ScriptID or the ScriptObject field, and Run sends MethodName to it
 * once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionExecuteSendMessage : Action
	{
		public GameObject ScriptObject;
		public GameObject RuntimeScriptObject;
		public MonoBehaviour Script;

		public string ScriptTypeFullName;
		public string ScriptName = "";
		public int ScriptID;
		public string MethodName;

		public ActionExecuteSendMessage ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Custom;
			title = "Execute Send Message";
			description = "Calls Send Message on a script.";
		}

		public override void AssignValues (List<ActionParameter> parameters)
		{
			// The parameter ID is fixed at -1, so the object comes from ScriptID or ScriptObject.
			RuntimeScriptObject = AssignFile (parameters, -1, ScriptID, ScriptObject);
		}

		override public float Run()
		{
			// With no object resolved, nothing is sent and the action still ends with 0.
			if (RuntimeScriptObject != null)
			{
				RuntimeScriptObject.SendMessage (MethodName);
			}
			return 0f;
		}
	}

}
