using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
    // The 0th output (left-most output) is used when the specified achievement is unlocked, and the 1st output (right-most output) is used otherwise.
    public class ActionIsAchievementUnlocked : ActionCheckMultiple
    {
        public int achievement;

        public ActionIsAchievementUnlocked()
        {
            this.isDisplayed = true;
            category = ActionCategory.Custom;
            title = "Achievement Check";
            description = "Checks if an achievement is unlocked";
            numSockets = 2;
        }

        override public float Run()
        {
            return 0f;
        }

        public override ActionEnd End(List<Action> actions)
        {
            // Output 0 is used when the achievement is unlocked and output 1 otherwise.
            return (ProcessResult(PersistentDataHandler.IsAchievementAchieved(achievement) ? 0 : 1, actions));
        }
    }

}
