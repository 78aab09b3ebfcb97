/*
 * Sets the text, and optionally the color, of a named label or button element in a menu. Up to ten
 * format values can be filled from fixed strings, parameters, or global, local or component
 * variables. AssignValues resolves parameters into menuName, label, lineID, format and
 * componentVariables. Run then builds the format array, looks up the element and applies text and
 * color through SetLabel and SetLabelColor.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionSetMenuLabel : Action, ITranslatable
	{
		/// <summary>
		/// Capacity of every per-slot array; Run reads only the first formatCount slots.
		/// </summary>
		const int maxFormats = 10;

		public string menuName;
		public string elementName;
		public string label;

		public bool changeColor;
		public Color newColor;

		public int formatCount;
		public bool[] formatFromVariable = new bool[maxFormats];
		public VariableLocation[] varLocation = new VariableLocation[maxFormats];
		public string[] format = new string[maxFormats];
		public int[] formatVariableID = new int[maxFormats];

		public int lineID = -1;
		public int menuNameParameterID = -1;
		public int labelParameterID = -1;
		/// <summary>
		/// One entry per format slot, where -1 means no parameter; the ten entries match
		/// maxFormats.
		/// </summary>
		public int[] formatStringParameterID = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
		public int[] formatVariableParameterID = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1}; // Will store GVar.id

		public int[] componentVariablesID = new int[maxFormats];
		public Variables[] componentVariables = new Variables[maxFormats];
		
		public ActionSetMenuLabel ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Menu;
			title = "Set label text";
			description = "Set the text of a label or button menu element.";
		}
		
		
		public override void AssignValues (List<ActionParameter> parameters)
		{
			// parameterID handled manually since Action only checks for one ID
			menuName = AssignString (parameters, menuNameParameterID, menuName);
			label = AssignString (parameters, labelParameterID, label);
			// The line ID comes from the same parameter as the text, so the translation follows
			// the substituted text.
			lineID = AssignLineID (parameters, labelParameterID, lineID);

			// All ten slots are processed, not just formatCount. A variable parameter's value is
			// applied first, and a string parameter applied after it wins when both are set.
			for (int i = 0; i < format.Length; i++)
			{
				GVar paramVariable = AssignVariable (parameters, formatVariableParameterID[i], null);
				if (paramVariable != null)
				{
					format[i] = paramVariable.GetValue (0);
				}
				format[i] = AssignString(parameters, formatStringParameterID[i], format[i]);
				componentVariables[i] = AssignFile <Variables> (componentVariablesID[i], componentVariables[i]);
			}

			base.AssignValues (parameters);
		}
		
		
		public override float Run ()
		{
			// A missing element leaves labelElement null, and both helpers then change nothing.
			MenuElement labelElement = PlayerMenus.GetElementWithName (menuName, elementName);
			if (formatCount > 0) {
				// Always ten entries; slots past formatCount stay null.
				string[] formattedVariables = new string[maxFormats];
				for (int i = 0; i < formatCount; i++) {
					string newString = string.Empty; // We must populate a string

					if (formatFromVariable[i]) {
						// Look for variable in chosen location
						GVar foundVariable = null;
						// Component lookups use the Variables resolved for that slot in
						// AssignValues.
						switch (varLocation[i]) {
							case VariableLocation.Global:
								foundVariable = GlobalVariables.GetVariable(formatVariableID[i]);
								break;
							case VariableLocation.Local:
								foundVariable = LocalVariables.GetVariable(formatVariableID[i]);
								break;
							case VariableLocation.Component:
								foundVariable = componentVariables[i].GetVariable(formatVariableID[i]);
								break;
						}

						// Extract string from the found variable
						if (foundVariable == null) {
							Debug.LogWarning(string.Format("{0} Variable for formatting with id {1} not found.", varLocation[i], formatVariableID[i]));
						} else {
							// Only string and integer variables produce text. Other types leave
							// the empty string, as does a missing variable after the warning.
							if (foundVariable.type == VariableType.String) {
								newString = foundVariable.TextValue;
							} else if (foundVariable.type == VariableType.Integer) {
								newString = foundVariable.IntegerValue.ToString();
							}
						}
					} else {
						newString = format[i];
					}
					formattedVariables[i] = newString;
				}
				SetLabel(labelElement, label, formattedVariables);
			} else {
				SetLabel(labelElement, label); // If there's no formatting, there's no string array to pass
			}

			if (changeColor) {
				SetLabelColor(labelElement, newColor);
			}
			return 0f;
		}


		/// <summary>
		/// Labels get text, line ID, any format values and an immediate text refresh. Buttons get
		/// only text and line ID, so format values are ignored for them, and other element types
		/// are left untouched.
		/// </summary>
		private void SetLabel (MenuElement element, string label, string[] formattedVariables)
		{
			// Assume it is a label
			MenuLabel elementAsLabel = element as MenuLabel;
			if (elementAsLabel != null)
			{
				elementAsLabel.label = label;
				elementAsLabel.lineID = lineID;
				if (formattedVariables != null) {
					elementAsLabel.labelVariables = formattedVariables;
				}
				elementAsLabel.UpdateLabelText (0);
				return;
			}

			// Else assume it is a button
			MenuButton elementAsButton = element as MenuButton;
			if (elementAsButton != null)
			{
				elementAsButton.label = label;
				elementAsButton.lineID = lineID;
			}
		}

		
		private void SetLabel (MenuElement element, string label)
		{
			SetLabel (element, label, null); // null can be passed for formattedVariables, as we sometimes have no formatted vars
		}


		/// <summary>
		/// Labels take the color through color and buttons through TextColor; other elements are
		/// ignored.
		/// </summary>
		private void SetLabelColor (MenuElement element, Color color)
		{
			// Assume it is a label
			MenuLabel elementAsLabel = element as MenuLabel;
			if (elementAsLabel != null)
			{
				elementAsLabel.color = newColor;
				return;
			}
			
			// Else assume it is a button
			MenuButton elementAsButton = element as MenuButton;
			if (elementAsButton != null)
			{
				elementAsButton.TextColor = color;
			}
		}

		/// <summary>
		/// Skipping still applies the label, since Run completes in a single call.
		/// </summary>
		public override void Skip ()
		{
			Run ();
		}


		/// <summary>
		/// There is a single translatable line, so index is ignored and label with lineID is
		/// returned.
		/// </summary>
		public string GetTranslatableString (int index)
		{
			return label;
		}

		
		public int GetTranslationID (int index)
		{
			return lineID;
		}

	}

}
