using UnityEngine;

namespace AC
{

	/**
	 * Attach this script to a Char prefab to restore its portrait.
	 */
	[RequireComponent (typeof (Char))]
	[AddComponentMenu("Adventure Creator/Save system/Remember Portrait")]
	public class RememberPortrait : Remember
	{
		
		/**
		 * <summary>Serialises appropriate GameObject values into a string.</summary>
		 * <returns>The data, serialised as a string</returns>
		 */
		public override string SaveData()
		{
			PortraitData data = new PortraitData();
			
			data.objectID = constantID;
			data.savePrevented = savePrevented;

			// Looks up the Char by this object's ConstantID, so the object needs a ConstantID
			// component besides the Char.
			Char _char = Serializer.returnComponent <Char> (GetComponent <ConstantID>().constantID);

			// Only the texture name is stored; a portrait with no texture leaves the name null.
			if (_char.portraitIcon != null && _char.portraitIcon.texture != null)
			{
				data.PortraitImageName = _char.portraitIcon.texture.name;
			}
			
			return Serializer.SaveScriptData <PortraitData> (data);
		}
		
		
		/**
		 * <summary>Restores appropriate GameObject values from a string.</summary>
		 * <param name = "stringData">The data, serialised as a string</param>
		 */
		public override void LoadData (string stringData, bool restoringSaveFile)
		{
			PortraitData data = Serializer.LoadScriptData <PortraitData> (stringData);
			if (data == null)
			{
				return;
			}
			SavePrevented = data.savePrevented;
			if (savePrevented) return;

			Char _char = GetComponent <Char>();

			// A null name leaves the current portrait unchanged rather than clearing it.
			if (data.PortraitImageName != null)
			{
				_char.portraitIcon.texture = AssetLoader.RetrieveTextures (data.PortraitImageName);
				// Clearing the sprites and cache makes the portrait rebuild from the new texture
				// instead of showing the old frames.
				_char.portraitIcon.ClearSprites ();
				_char.portraitIcon.ClearCache ();
			}
        }

	}


	[System.Serializable]
	public class PortraitData : RememberData
	{
		public string PortraitImageName;

        public PortraitData () { }
    }

}
