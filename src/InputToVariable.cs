/*
 * Keeps an input field and a string variable in step, using either a global variable or one in a
 * Variables component. Edits and virtual keyboard closes write the text into the variable and may
 * call CallOnEdit. Start, OnEnable and each finished game load copy the variable back into the
 * field.
 */
using AC;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(CustomInputField))]
public class InputToVariable : MonoBehaviour
{
	CustomInputField _inputField;
	UnityAction<string> _changeAction;

	public VariableLocation VariableLocation;
	public int GlobalVariableId;

	public Variables ComponentVariables;
	public int ComponentVariablesID = -1;
	public int ComponentVariableID = -1;

	public CallAL CallOnEdit;

	bool ignoreCallbacks;

	void Start()
	{
		// The lambda is stored so that OnDestroy can remove this exact delegate.
		_changeAction = (a) => InputUpdate();

		_inputField = GetComponent<CustomInputField>();
		_inputField.onValueChanged.AddListener(_changeAction);
		_inputField.VirtualKeyboardClosed += InputUpdate;

		EventManager.OnFinishLoading += LoadText;
		LoadText();
	}

	void OnEnable()
	{
		// OnEnable runs before Start on first activation, when _inputField is still null. Start
		// does the first load in that case.
		if (_inputField != null)
		{
			LoadText();
		}
	}

	void OnDestroy()
	{
		EventManager.OnFinishLoading -= LoadText;

		//don't remove if uninitialized
		if (_changeAction == null)
		{
			return;
		}

		//prevent possible memory leaks
		_inputField.onValueChanged.RemoveListener(_changeAction);
		_inputField.VirtualKeyboardClosed -= InputUpdate;
	}

	//set the inputs current text to the variable
	//similar to GVar.SetStringValue
	void InputUpdate()
	{
		switch (VariableLocation)
		{
			case VariableLocation.Global:
				GlobalVariables.SetStringValue(GlobalVariableId, _inputField.text);
				break;

			case VariableLocation.Component:
				ComponentVariables.GetVariable(ComponentVariableID).SetStringValue(_inputField.text);
				break;
		}

		// CallOnEdit is skipped during LoadText and while the virtual keyboard is open. Closing
		// the keyboard calls InputUpdate again with it hidden, so the callback fires once for the
		// whole edit.
		if (CallOnEdit != null && ignoreCallbacks == false && _inputField.IsShowingVirtualKeyboard == false)
		{
			CallOnEdit.Call("Input changed");
		}
	}

	//load the reference variable's current string value in the inputfield
	//similar to GVar.GetStringValue()
	public void LoadText()
	{
		string text = "";

		switch (VariableLocation)
		{
			case VariableLocation.Global:
				text = GlobalVariables.GetStringValue(GlobalVariableId);
				break;

			case VariableLocation.Component:
				text = ComponentVariables.GetVariable(ComponentVariableID).TextValue;
				break;
		}

		// Setting text raises onValueChanged, which writes the same value back. The flag keeps
		// that echo from calling CallOnEdit.
		ignoreCallbacks = true;
		_inputField.text = text;
		ignoreCallbacks = false;
	}
}
