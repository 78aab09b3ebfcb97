// Plain stand-in for the Adventure Creator toolkit: GVar, GlobalVariables, LocalVariables, RuntimeVariables, VariablesManager.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	/// <summary>
	/// Adventure Creator's VariableType also has GameObject and UnityObject kinds, which this stub
	/// leaves out.
	/// </summary>
	public enum VariableType { Boolean, Integer, String, Float, PopUp, Vector3 }
	public enum VariableLocation { Global, Local, Component }
	/// <summary>
	/// Only SetValue exists here, and SetValue and SetFloatValue ignore the method they are given;
	/// in Adventure Creator, SetVarMethod also offers IncreaseByValue, SetAsRandom and Formula,
	/// which change how the new value is applied.
	/// </summary>
	public enum SetVarMethod { SetValue }

	// A variable: int (also Boolean 0/1 and PopUp index), float, string or Vector3 value. Changes raise OnVariableChange.
	[System.Serializable]
	public class GVar
	{
		public int id;
		public string label = "";
		public VariableType type;
		public int val;
		public float floatVal;
		public string textVal = "";
		public Vector3 vector3Val;
		public string[] popUps = new string[0];
		public bool updateLinkOnStart;
		public int textValLineID = -1;

		int backupVal;
		float backupFloatVal;
		string backupTextVal = "";
		Vector3 backupVector3Val;

		public int IntegerValue
		{
			get { return val; }
			set { SetValue (value); }
		}

		public bool BooleanValue
		{
			get { return val == 1; }
			set { SetValue (value ? 1 : 0); }
		}

		public float FloatValue
		{
			get { return floatVal; }
			set { SetFloatValue (value); }
		}

		public string TextValue
		{
			get { return textVal; }
			set { SetStringValue (value); }
		}

		public void SetValue (int newValue, SetVarMethod setVarMethod = SetVarMethod.SetValue)
		{
			bool changed = val != newValue;
			val = newValue;
			if (changed) EventManager.Call_OnVariableChange (this);
		}

		public void SetFloatValue (float newValue, SetVarMethod setVarMethod = SetVarMethod.SetValue)
		{
			bool changed = floatVal != newValue;
			floatVal = newValue;
			if (changed) EventManager.Call_OnVariableChange (this);
		}

		public void SetStringValue (string newValue, int lineID = -1)
		{
			bool changed = textVal != newValue;
			textVal = newValue;
			textValLineID = lineID;
			if (changed) EventManager.Call_OnVariableChange (this);
		}

		public string GetValue (int languageNumber = 0)
		{
			switch (type)
			{
				case VariableType.Boolean: return BooleanValue ? "True" : "False";
				case VariableType.Float: return floatVal.ToString ();
				case VariableType.String: return textVal;
				case VariableType.PopUp: return (val >= 0 && val < popUps.Length) ? popUps[val] : "";
				case VariableType.Vector3: return vector3Val.ToString ();
				default: return val.ToString ();
			}
		}

		public void Upload (VariableLocation location, Variables variables)
		{
			EventManager.Call_OnUploadVariable (this, variables);
		}

		public void Download (VariableLocation location, Variables variables)
		{
			EventManager.Call_OnDownloadVariable (this, variables);
		}

		public void BackupValue ()
		{
			backupVal = val;
			backupFloatVal = floatVal;
			backupTextVal = textVal;
			backupVector3Val = vector3Val;
		}

		public void RestoreBackupValue ()
		{
			val = backupVal;
			floatVal = backupFloatVal;
			textVal = backupTextVal;
			vector3Val = backupVector3Val;
		}

		/// <summary>
		/// This does nothing in this stub, so GetValue ignores languageNumber and gives the
		/// untranslated text, whereas Adventure Creator's GVar gives string and pop-up values in
		/// the requested language.
		/// </summary>
		public void CreateRuntimeTranslations () {}

		public string GetTranslatableString (int index)
		{
			return textVal;
		}

		public int GetTranslationID (int index)
		{
			return textValLineID;
		}
	}

	[System.Serializable]
	public class InvVar : GVar {}

	// The global variables are game data: the list the start (or a test) fills.
	public class VariablesManager : ScriptableObject
	{
		public List<GVar> vars = new List<GVar> ();

		public GVar GetVariable (int _id)
		{
			return vars.Find (v => v.id == _id);
		}
	}

	public class RuntimeVariables : MonoBehaviour
	{
		public List<SpeechLog> speechLog = new List<SpeechLog> ();

		public void AddToSpeechLog (SpeechLog log)
		{
			speechLog.Add (log);
		}
	}

	// Global variables by ID or label; "synchronise" downloads on get and uploads on set.
	public static class GlobalVariables
	{
		public static GVar GetVariable (int _id, bool synchronise = false)
		{
			GVar var = KickStarter.variablesManager.GetVariable (_id);
			if (var != null && synchronise) var.Download (VariableLocation.Global, null);
			return var;
		}

		public static GVar GetVariable (string _label)
		{
			return KickStarter.variablesManager.vars.Find (v => v.label == _label);
		}

		public static bool GetBooleanValue (int _id, bool synchronise = true)
		{
			GVar var = GetVariable (_id, synchronise);
			return var != null && var.BooleanValue;
		}

		public static bool GetBooleanValue (string _label, bool synchronise = true)
		{
			GVar var = GetVariable (_label);
			return var != null && GetBooleanValue (var.id, synchronise);
		}

		public static int GetIntegerValue (int _id, bool synchronise = true)
		{
			GVar var = GetVariable (_id, synchronise);
			return (var != null) ? var.IntegerValue : 0;
		}

		public static string GetStringValue (int _id, bool synchronise = true)
		{
			GVar var = GetVariable (_id, synchronise);
			return (var != null) ? var.TextValue : "";
		}

		public static void SetBooleanValue (int _id, bool _value, bool displayInEditor = true)
		{
			Set (_id, var => var.BooleanValue = _value, displayInEditor);
		}

		public static void SetIntegerValue (int _id, int _value, bool synchronise = true)
		{
			Set (_id, var => var.IntegerValue = _value, synchronise);
		}

		public static void SetStringValue (int _id, string _value, bool synchronise = true)
		{
			Set (_id, var => var.TextValue = _value, synchronise);
		}

		static void Set (int _id, System.Action<GVar> setter, bool synchronise)
		{
			GVar var = GetVariable (_id);
			if (var == null) return;
			setter (var);
			if (synchronise) var.Upload (VariableLocation.Global, null);
		}
	}

	// A scene's local variables.
	public class LocalVariables : MonoBehaviour
	{
		public List<GVar> localVars = new List<GVar> ();

		public static GVar GetVariable (int _id, LocalVariables localVariables = null)
		{
			if (localVariables == null) localVariables = KickStarter.localVariables;
			return (localVariables != null) ? localVariables.localVars.Find (v => v.id == _id) : null;
		}

		public static GVar GetVariable (string _label, LocalVariables localVariables = null)
		{
			if (localVariables == null) localVariables = KickStarter.localVariables;
			return (localVariables != null) ? localVariables.localVars.Find (v => v.label == _label) : null;
		}

		public static bool GetBooleanValue (string _label)
		{
			GVar var = GetVariable (_label);
			return var != null && var.BooleanValue;
		}
	}
}
