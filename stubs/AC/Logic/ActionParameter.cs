// Plain stand-in for the Adventure Creator toolkit: ActionParameter.
using UnityEngine;

namespace AC
{
	/// <summary>
	/// Adventure Creator's ParameterType has further kinds, among them Vector3 and
	/// ComponentVariable, which are left out here.
	/// </summary>
	public enum ParameterType { GameObject, InventoryItem, GlobalVariable, LocalVariable, String, Float, Integer, Boolean, UnityObject }

	[System.Serializable]
	public class ActionParameter
	{
		public int ID;
		public ParameterType parameterType = ParameterType.GameObject;
		public int intValue = -1;
		public float floatValue;
		public string stringValue = "";
		public GameObject gameObject;
		public Object objectValue;

		public bool IsIntegerBased ()
		{
			return parameterType == ParameterType.Integer || parameterType == ParameterType.Boolean || parameterType == ParameterType.InventoryItem
				|| parameterType == ParameterType.GlobalVariable || parameterType == ParameterType.LocalVariable;
		}
	}
}
