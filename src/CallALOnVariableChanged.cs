/*
 * Runs the asset whenever the named variable in the given Variables component changes.
 */
using UnityEngine;
using AC;

public class CallALOnVariableChanged : CallAL
{
	public Variables Variables;
	public string VariableName;
	/// <summary>
	/// Resolved on each enable; other variables' change events are filtered out by reference
	/// comparison against it.
	/// </summary>
	GVar variable;

	void OnEnable()
	{
		variable = Variables.GetVariable(VariableName);
		EventManager.OnVariableChange += VariableChanged;
	}

	void OnDisable()
	{
		EventManager.OnVariableChange -= VariableChanged;
	}

	void VariableChanged(GVar changedVariable)
	{
		if (changedVariable == variable)
		{
			Call("Variable " + variable.label + " changed in component variables " + Variables.gameObject.name);
		}
	}
}
