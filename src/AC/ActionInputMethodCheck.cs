/*
 * Branches on the input method in KickStarter.settingsManager: socket 0 for mouse and keyboard, 1
 * for keyboard or controller, 2 for touch screen.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	
	public class ActionInputMethodCheck : ActionCheckMultiple
	{

		// Constructor
		public ActionInputMethodCheck ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Input;
			title = "Input Method";
			description = "Queries which input method is currently active.";
			numSockets = 3;
		}
		
		
		override public float Run ()
		{
			return 0;
		}


		public override ActionEnd End (List<Action> actions)
		{
			// The socket is computed when End runs, so it reflects the input method at branch
			// time.
			return (ProcessResult (GetInputNumber (), actions));
		}


		private int GetInputNumber ()
		{
			// Any input method not listed in the switch also falls through to socket 0.
			int parameterValue = 0; // MouseAndKeyboard

			switch (KickStarter.settingsManager.inputMethod)
			{
				case InputMethod.KeyboardOrController:
					parameterValue = 1;  // KeyboardOrController
					break;

				case InputMethod.TouchScreen:
					parameterValue = 2;  // TouchScreen
					break;
			}

			return parameterValue;
		}

	}

}
