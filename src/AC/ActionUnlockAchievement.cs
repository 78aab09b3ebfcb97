/*
 * Passes Identifier and bResetUnlock to PersistentDataHandler.OnAchievementChange and finishes in
 * the same frame.
 */
using UnityEngine;



namespace AC
{
	[System.Serializable]
	public class ActionUnlockAchievement : Action
	{
		public string Identifier = "";
		public bool bResetUnlock = false;
		public ActionUnlockAchievement()
		{
			this.isDisplayed = true;
			category = ActionCategory.Custom;
			title = "Achievement Unlock";
			description = "Unlocks a specific achievement";
		}

		public override float Run()
		{
			PersistentDataHandler.OnAchievementChange(Identifier, bResetUnlock);

			return 0.0f;
		}

	}
}
