/*
 * Changes the SpriteRenderer on an object resolved by parameter or constant ID. As changeType
 * selects, it either replaces the sprite or sets both flip axes. Without a renderer the action
 * does nothing and finishes at once.
 */
using UnityEngine;
using System.Collections.Generic;
using PowerTools;

namespace AC
{
	[System.Serializable]
	public class ActionSetSprite : Action
	{
		public int constantID;
		public GameObject spriteRendererOb;
		public SpriteRenderer spriteRenderer;

		public SpriteChangeType changeType;

		public Sprite sprite;
		public bool flipX;
		public bool flipY;
		
		public int parameterID = -1;


		public ActionSetSprite ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Object;
			title = "Set sprite";
			description = "Set sprite for an object with a SpriteRenderer.";
		}


		public override void AssignValues (List<ActionParameter> parameters)
		{
			spriteRendererOb = AssignFile (parameters, parameterID, constantID, spriteRendererOb);

			// The renderer is refreshed only when an object resolves, otherwise the previous
			// reference is kept. GetComponent searches the object itself, not its children.
			if (spriteRendererOb)
            {
                spriteRenderer = spriteRendererOb.GetComponent<SpriteRenderer>();
            }
		}


		public override float Run ()
		{
			if (spriteRenderer == null)
			{
				return 0f;
			}

			// FlipSprite sets both axes together, so an unchecked flag clears an existing flip;
			// other change types do nothing.
			switch (changeType)
            {
				case SpriteChangeType.SetSprite:
					spriteRenderer.sprite = sprite;
				break;

				case SpriteChangeType.FlipSprite:
					spriteRenderer.flipX = flipX;
					spriteRenderer.flipY = flipY;
				break;
            }

			return 0f;
		}

	}
	
}
