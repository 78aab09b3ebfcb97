using UnityEngine;

namespace AC
{

	/**
	 * Attach this script to any SpriteRenderer on a scene GameObject or GameObject prefab to restore its tint across multiple scenes.
	 */
	[AddComponentMenu("Adventure Creator/Save system/Remember Tint")]
	public class RememberTint : Remember
	{
		
		/**
		 * <summary>Serialises appropriate GameObject values into a string.</summary>
		 * <returns>The data, serialised as a string</returns>
		 */
		public override string SaveData()
		{
			TintData data = new TintData();
			
			data.objectID = constantID;
			data.savePrevented = savePrevented;

			// Requires a SpriteRenderer on the same GameObject; it is not enforced by an
			// attribute.
			SpriteRenderer spriteRenderer = GetComponent <SpriteRenderer>();
			data.r = spriteRenderer.color.r;
			data.g = spriteRenderer.color.g;
			data.b = spriteRenderer.color.b;
			data.a = spriteRenderer.color.a;

			FollowTintMap followTintMap = GetComponent <FollowTintMap>();
			// Saved as false when there is no FollowTintMap, so loading does nothing to the tint
			// map in that case.
			data.bTintMapActive = (followTintMap && followTintMap.enabled);
			
			return Serializer.SaveScriptData <TintData> (data);
		}
		
		
		/**
		 * <summary>Restores appropriate GameObject values from a string.</summary>
		 * <param name = "stringData">The data, serialised as a string</param>
		 */
		public override void LoadData(string stringData)
		{
			TintData data = Serializer.LoadScriptData <TintData> (stringData);
			if (data == null)
			{
				return;
			}
			SavePrevented = data.savePrevented;
			if (savePrevented) return;

			// The tint map, if enabled, may overwrite this colour on later frames.
			GetComponent <SpriteRenderer>().color = new Color(data.r, data.g, data.b, data.a);

			FollowTintMap followTintMap = GetComponent <FollowTintMap>();
			if (followTintMap)
			{
				followTintMap.enabled = data.bTintMapActive;
			}
        }
    
	}


	[System.Serializable]
	public class TintData : RememberData
	{
		public float r, g, b, a;
		public bool bTintMapActive;
		
        public TintData () { }
	}

}
