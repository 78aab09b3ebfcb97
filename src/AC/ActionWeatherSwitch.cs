using System.Collections.Generic;
using UnityEngine;

namespace AC
{

	/// <summary>
	/// Picks an output from the weather global variable, with one socket per weather type.
	/// </summary>
	[System.Serializable]
	public class ActionWeatherSwitch : ActionCheckMultiple
	{

		public ActionWeatherSwitch()
		{
			this.isDisplayed = true;
			category = ActionCategory.Scene;
			title = "Weather Check";
			description = "Branches the weather types into separate outputs.";

			// Six outputs; values from 0 to 5 pick a socket.
			this.numSockets = 6;

		}

		override public float Run()
		{
			return 0f;
		}

		public override ActionEnd End(List<Action> actions)
		{
			return ProcessResult(AC.GlobalVariables.GetIntegerValue((int)GlobalVar.g_Weather, true), actions);
		}


	}

}
