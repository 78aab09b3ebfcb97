// Plain stand-in for the Adventure Creator toolkit: Action, ActionEnd, ActionCheck, ActionCheckMultiple.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	public enum ResultAction { Continue, Stop, Skip, RunCutscene }

	// What follows an Action: the next one, a stop, a jump to skipAction (or skipActionActual), or a list to run.
	[System.Serializable]
	public class ActionEnd
	{
		public ResultAction resultAction;
		public int skipAction = -1;
		public Action skipActionActual;
		public ActionListAsset linkedAsset;
		public Cutscene linkedCutscene;

		public ActionEnd () {}

		public ActionEnd (bool stopAfter)
		{
			resultAction = stopAfter ? ResultAction.Stop : ResultAction.Continue;
		}
	}

	[System.Serializable]
	public class Action : ScriptableObject
	{
		public bool isDisplayed;
		public ActionCategory category;
		public string title = "";
		public string description = "";
		public bool isEnabled = true;
		public bool isRunning;
		public bool willWait;
		public bool isAssetFile;
		public List<ActionEnd> endings = new List<ActionEnd> ();
		protected float defaultPauseTime = 0.1f;

		public virtual float Run ()
		{
			return 0f;
		}

		public virtual void Skip ()
		{
			Run ();
		}

		public virtual ActionEnd End (List<Action> actions)
		{
			return (endings.Count > 0) ? endings[0] : new ActionEnd ();
		}

		public virtual void Reset (ActionList actionList)
		{
			isRunning = false;
		}

		public virtual void AssignValues (List<ActionParameter> parameters) {}

		public virtual void AssignParentList (ActionList actionList) {}

		protected ActionEnd GenerateStopActionEnd ()
		{
			return new ActionEnd (true);
		}

		/// <summary>
		/// The context argument is ignored here and in the two methods below. The message is
		/// therefore not linked to an object, as Unity's Debug.Log(message, context) would link it.
		/// </summary>
		protected void Log (string message, Object context = null)
		{
			Debug.Log (message);
		}

		protected void LogWarning (string message, Object context = null)
		{
			Debug.LogWarning (message);
		}

		protected void LogError (string message, Object context = null)
		{
			Debug.LogError (message);
		}

		protected ActionParameter GetParameterWithID (List<ActionParameter> parameters, int _id)
		{
			if (parameters == null || _id < 0) return null;
			return parameters.Find (p => p.ID == _id);
		}

		protected GameObject AssignFile (List<ActionParameter> parameters, int _parameterID, int _constantID, GameObject field)
		{
			ActionParameter parameter = GetParameterWithID (parameters, _parameterID);
			if (parameter != null && parameter.parameterType == ParameterType.GameObject)
			{
				if (parameter.gameObject != null) return parameter.gameObject;
				_constantID = parameter.intValue;
			}
			if (_constantID != 0)
			{
				ConstantID found = Serializer.returnComponent<ConstantID> (_constantID);
				if (found != null) return found.gameObject;
			}
			return field;
		}

		protected T AssignFile<T> (List<ActionParameter> parameters, int _parameterID, int _constantID, T field) where T : Component
		{
			GameObject ob = AssignFile (parameters, _parameterID, _constantID, (field != null) ? field.gameObject : null);
			if (field != null && ob == field.gameObject) return field;
			return (ob != null) ? ob.GetComponent<T> () : null;
		}

		protected T AssignFile<T> (int _constantID, T field) where T : Component
		{
			return AssignFile<T> (null, -1, _constantID, field);
		}

		protected string AssignString (List<ActionParameter> parameters, int _parameterID, string field)
		{
			ActionParameter parameter = GetParameterWithID (parameters, _parameterID);
			return (parameter != null && parameter.parameterType == ParameterType.String) ? parameter.stringValue : field;
		}

		protected float AssignFloat (List<ActionParameter> parameters, int _parameterID, float field)
		{
			ActionParameter parameter = GetParameterWithID (parameters, _parameterID);
			return (parameter != null && parameter.parameterType == ParameterType.Float) ? parameter.floatValue : field;
		}

		// Text given by a parameter has no speech-line ID.
		protected int AssignLineID (List<ActionParameter> parameters, int _parameterID, int lineID)
		{
			return (GetParameterWithID (parameters, _parameterID) != null) ? -1 : lineID;
		}

		protected int AssignInvItemID (List<ActionParameter> parameters, int _parameterID, int field)
		{
			ActionParameter parameter = GetParameterWithID (parameters, _parameterID);
			return (parameter != null && parameter.parameterType == ParameterType.InventoryItem) ? parameter.intValue : field;
		}

		protected GVar AssignVariable (List<ActionParameter> parameters, int _parameterID, GVar field)
		{
			ActionParameter parameter = GetParameterWithID (parameters, _parameterID);
			if (parameter != null && parameter.parameterType == ParameterType.GlobalVariable) return GlobalVariables.GetVariable (parameter.intValue);
			if (parameter != null && parameter.parameterType == ParameterType.LocalVariable) return LocalVariables.GetVariable (parameter.intValue);
			return field;
		}

		protected Object AssignObject<T> (List<ActionParameter> parameters, int _parameterID, Object field) where T : Object
		{
			ActionParameter parameter = GetParameterWithID (parameters, _parameterID);
			return (parameter != null && parameter.parameterType == ParameterType.UnityObject) ? parameter.objectValue as T : field;
		}
	}

	[System.Serializable]
	public class ActionCheck : Action {}

	// Output i is endings[i]; an output with no ending set continues to the next Action.
	[System.Serializable]
	public class ActionCheckMultiple : ActionCheck
	{
		public int numSockets = 2;

		protected ActionEnd ProcessResult (int i, List<Action> actions)
		{
			if (i < 0 || i >= numSockets) return GenerateStopActionEnd ();
			return (i < endings.Count) ? endings[i] : new ActionEnd ();
		}
	}
}
