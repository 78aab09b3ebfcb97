using UnityEngine;
using UnityEngine.UI;

namespace AC
{

	/**
	 * Attach this script to a normal Image to save its sprite.
	 */
	[AddComponentMenu("Adventure Creator/Save system/Remember Image")]
	[RequireComponent (typeof (Image))]
	public class RememberImage : Remember
	{

		/**
		 * <summary>Serialises appropriate GameObject values into a string.</summary>
		 * <returns>The data, serialised as a string</returns>
		 */
		public override string SaveData()
		{
			ImageData data = new ImageData();
			
			data.objectID = constantID;
			data.savePrevented = savePrevented;

			Image image = GetComponent <Image>();

			// With no sprite, ImageName stays null, and loading then clears the sprite.
			if (image.sprite != null)
			{
				// Only the asset name is stored, so the sprite must be retrievable by that name
				// through AssetLoader when loading.
				data.ImageName = image.sprite.name;
			}
			
			return Serializer.SaveScriptData <ImageData> (data);
		}
		
		
		/**
		 * <summary>Restores appropriate GameObject values from a string.</summary>
		 * <param name = "stringData">The data, serialised as a string</param>
		 */
		public override void LoadData (string stringData, bool restoringSaveFile)
		{
			ImageData data = Serializer.LoadScriptData <ImageData> (stringData);
			if (data == null)
			{
				return;
			}
			SavePrevented = data.savePrevented;
			if (savePrevented) return;

			Image image = GetComponent <Image>();
			// A null name restores an empty image rather than keeping the current sprite.
			image.sprite = (data.ImageName != null) ? (AssetLoader.RetrieveSprites (data.ImageName)) : null;
        }

	}


	[System.Serializable]
    public class ImageData : RememberData
	{
		public string ImageName;
		
        public ImageData () { }
    }

}
