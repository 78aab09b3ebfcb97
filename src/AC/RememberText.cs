using UnityEngine;
using UnityEngine.UI;

namespace AC
{

	/**
	 * Attach this script to a normal Text to save its Text component.
	 * This should only be used with Text components associated with a MenuLabel in a Menu.
	 */
	[RequireComponent (typeof (Text))]
	[AddComponentMenu("Adventure Creator/Save system/Remember Text")]
	public class RememberText : Remember
	{

		/** The name of the Menu with the Label linked to the Text */
		public string MenuName;
		/** The name of the MenuLabel element */
		public string LabelName;
		
		
		/**
		 * <summary>Serialises appropriate GameObject values into a string.</summary>
		 * <returns>The data, serialised as a string</returns>
		 */
		public override string SaveData()
		{
			TextData data = new TextData();
			
			data.objectID = constantID;
			data.savePrevented = savePrevented;

			// The label is found by Menu and element name, so renaming either in the Menu Manager
			// breaks saving and loading.
			MenuLabel menuLabel = PlayerMenus.GetElementWithName (MenuName, LabelName) as MenuLabel;
			if (menuLabel == null)
			{
				Debug.LogWarning ("Unable to save rememberable text for " + gameObject.name);
				// Saves the identifiers without text; loading such data then sets an empty label.
				return Serializer.SaveScriptData <TextData> (data);
			}

			data.text = menuLabel.label;
			data.lineID = menuLabel.lineID;
			// White opaque is the default colour when the label has no Unity UI Text.
			data.r = 1f;
			data.g = 1f;
			data.b = 1f;
			data.a = 1f; 

			if (menuLabel.uiText != null)
			{
				data.r = menuLabel.uiText.color.r;
				data.g = menuLabel.uiText.color.g;
				data.b = menuLabel.uiText.color.b;
				data.a = menuLabel.uiText.color.a; 
			}
			
			return Serializer.SaveScriptData <TextData> (data);
		}
		
		
		/**
		 * <summary>Restores appropriate GameObject values from a string.</summary>
		 * <param name = "stringData">The data, serialised as a string</param>
		 */
		public override void LoadData (string stringData)
		{
			TextData data = Serializer.LoadScriptData <TextData> (stringData);
			if (data == null)
			{
				return;
			}
			SavePrevented = data.savePrevented;
			if (savePrevented) return;

			MenuLabel menuLabel = PlayerMenus.GetElementWithName (MenuName, LabelName) as MenuLabel;
			if (menuLabel == null)
			{
				Debug.LogWarning ("Unable to load rememberable text for " + gameObject.name);
				return;
			}

			menuLabel.label = data.text;
			menuLabel.lineID = data.lineID;
            // Applies the saved colour, white when the label had no Unity UI Text at save time.
            menuLabel.color = new Color(data.r, data.g, data.b, data.a);
            // Refreshes the displayed text now, in the player's language.
            menuLabel.UpdateLabelText(Options.GetLanguage());
        }

	}


	[System.Serializable]
	public class TextData : RememberData
	{
		public string text;
		public int lineID;

		/// <summary>
		/// Defaults of 1 give opaque white when older data lacks colour fields.
		/// </summary>
		public float r = 1f;
		public float g = 1f;
		public float b = 1f;
		public float a = 1f;
		
        public TextData () { }
    }

}
