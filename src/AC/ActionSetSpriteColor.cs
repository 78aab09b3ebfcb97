/*
 * Tints the first SpriteRenderer under a resolved object by setting its color to tintColor. When
 * there is no SpriteRenderer, it tints the first UI Image instead. A FollowTintMap on the
 * renderer's object is disabled before the color is set and stays disabled afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PowerTools;

namespace AC
{
	[System.Serializable]
	public class ActionSetSpriteColor : Action
	{
		public GameObject tintObj;
		public int constantID;
		/// <summary>
		/// White by default, which leaves the sprite's own colors as they are.
		/// </summary>
		public Color tintColor = new Color(1f, 1f, 1f, 1f);

		protected GameObject runtimeObj;


		public ActionSetSpriteColor ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Object;
			title = "Tint";
			description = "Tints a sprite renderer with a certain color.";
			tintColor = new Color (1f, 1f, 1f, 1f);
		}
		
		
		public override float Run ()
		{
			if (runtimeObj)
			{
				// The SpriteRenderer takes priority; the Image is looked for only when no
				// SpriteRenderer exists in the children.
				SpriteRenderer sr = runtimeObj.GetComponentInChildren <SpriteRenderer>();
				if (sr)
				{
                    FollowTintMap tint = sr.GetComponent<FollowTintMap>();
                    if (tint)
					{
						tint.enabled = false;
					}
					sr.color = tintColor;
					return 0f;
				}

				// If we don't have a SpriteRenderer, also support UI Image
				Image image = runtimeObj.GetComponentInChildren <Image> ();
				if (image)
				{
					image.color = tintColor;
				}
			}
			return 0f;
		}
		
		
		public override void AssignValues (List<ActionParameter> parameters)
		{
			// runtimeObj is set only here, so Run does nothing until AssignValues has run.
			runtimeObj = AssignFile (parameters, -1, constantID, tintObj);
		}

	}
	
}
