/*
 * A two-way check on whether the first SpriteRenderer found on the object or its children is
 * showing any sprite from lSprites. It takes output 0 on a match and output 1 otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionCheckSprite : ActionCheckMultiple
	{

		public GameObject renderObj;

		public int constantID = -1;
		public List<Sprite> lSprites = new List<Sprite>()
	{

	};
		protected GameObject runtimeObj;
		public ActionCheckSprite()
		{
			this.isDisplayed = true;
			category = ActionCategory.Object;
			title = "Check sprite";
			description = "Checks if the sprite renderer is displaying a particular sprite.";
		}
		public override void AssignValues(List<ActionParameter> parameters)
		{
			runtimeObj = AssignFile(parameters, -1, constantID, renderObj);
		}

		override public float Run()
		{
			return 0;
		}

		override public ActionEnd End(List<Action> actions)
		{
			SpriteRenderer render = runtimeObj.GetComponentInChildren<SpriteRenderer>();
			// Starts on the no-match output, so an empty lSprites list always gives output 1.
			int result = 1;
			foreach (Sprite item in lSprites)
			{
				// The first match is enough; the order of lSprites doesn't affect the result.
				if (render.sprite == item)
				{
					result = 0;
					break;
				}
			}
			return ProcessResult(result, actions);
		}
	}

}
