/*
 * An action that asks PlatformManager to open the platform's achievement screen and finishes in
 * the same frame, since Run returns zero.
 */
using UnityEngine;
using FuryStudios;

namespace AC
{
	[System.Serializable]
	public class ActionAchievementDisplay : Action
	{

		public ActionAchievementDisplay ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Custom;
			title = "Achievement Display All";
			description = "Displays a platform specific achievement menu";
		}


		override public float Run ()
		{
			PlatformManager.ShowAchievementsUI();
			return 0f;
		}
	}

}
