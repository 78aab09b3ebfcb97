/*
 * An action that shows a line of text for a set time in the "TextBottom" label of the
 * "DisplayBottom" menu, using the chosen colour. Display time and fade time are written into the
 * DisplayTime and FadeTime variables of a Variables component under the menu's canvas. When
 * bWaitUntilFinish is set, the first Run returns the full show-and-fade time. Later Runs then
 * check the menu's visibility until it closes. Skip forces the menu off and clears the started
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AC
{

	[System.Serializable]
	public class ActionDisplayBottom : Action, ITranslatable
	{
		public int lineID = -1;
		public string stringToDisplay;
		public float displayTime = 3f;
		public float fadeTime = 1.25f;
		public Color displayColor = new Color32(0, 192, 192, 255);

		public bool bWaitUntilFinish;
		private bool started;

		public int parameterID = -1;

		public ActionDisplayBottom()
		{
			this.isDisplayed = true;
			category = ActionCategory.Menu;
			title = "Display Text Bottom";
			description = "Displays text at the bottom of the screen.";
		}


		override public float Run ()
		{
			Menu menu = PlayerMenus.GetMenuWithName ("DisplayBottom");
			MenuLabel label = menu.GetElementWithName ("TextBottom") as MenuLabel;
			label.color = displayColor;

			if (started)
			{
				// Later calls keep the action running while the menu stays visible, checking again
				// after defaultPauseTime.
				isRunning = menu.IsVisible();

				if (isRunning)
				{
					return defaultPauseTime;
				}
				started = false;
			}
			else if (label && !isRunning)
			{
				label.label = stringToDisplay;
				label.lineID = lineID;
				label.UpdateLabelText ();

				Variables variables = menu.RuntimeCanvas.GetComponentInChildren<Variables> ();
				variables.GetVariable ("DisplayTime").SetFloatValue (displayTime, SetVarMethod.SetValue);
				variables.GetVariable ("FadeTime").SetFloatValue (fadeTime, SetVarMethod.SetValue);
				menu.fadeSpeed = fadeTime;

				menu.TurnOn(true);

				if (bWaitUntilFinish)
				{
					isRunning = true;
					started = true;
					// The wait covers fading in, showing and fading out; with the defaults this is
					// 3 + 1.25 × 2 = 5.5 seconds.
					return (displayTime + (fadeTime * 2f));
				}
			}
			return 0f;
		}


		override public void Skip ()
		{
			Menu menu = PlayerMenus.GetMenuWithName ("DisplayBottom");
			if (menu)
			{
				menu.ForceOff (false);
			}
			started = false;
		}


		override public void AssignValues (System.Collections.Generic.List<ActionParameter> parameters)
		{
			// Text and line ID are both read through the same parameterID.
			stringToDisplay = AssignString (parameters, parameterID, stringToDisplay);
			lineID = AssignLineID (parameters, parameterID, lineID);
		}


		public string GetTranslatableString (int index)
		{
			return stringToDisplay;
		}


		public int GetTranslationID (int index)
		{
			return lineID;
		}
	}

}
