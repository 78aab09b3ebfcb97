/*
 * Stops the assigned SpriteAnim and finishes in the same frame.
 */
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public class ActionStopLoopAnim : Action
	{
		public PowerTools.SpriteAnim spriteAnimator;

		public ActionStopLoopAnim()
		{
			this.isDisplayed = true;
			category = ActionCategory.Hotspot;
			title = "Stop Animation";
			description = "Stops a Single Animation that is looping";

		}

		public override float Run()
		{

			spriteAnimator.Deactivate();

			return 0;
		}

	}

}
