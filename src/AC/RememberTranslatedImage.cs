using System.Linq;
using UnityEngine;

namespace AC
{

	/**
	 * Attach this script to a TranslatedImage to save its image.
	 */
	[AddComponentMenu("Adventure Creator/Save system/Remember Translated Image")]
	[RequireComponent(typeof(TranslatedImage))]
	public class RememberTranslatedImage : Remember
	{

		/**
		 * <summary>Serialises appropriate GameObject values into a string.</summary>
		 * <returns>The data, serialised as a string</returns>
		 */
		public override string SaveData()
		{
			TranslatedImageData data = new TranslatedImageData();
			
			data.objectID = constantID;
			data.savePrevented = savePrevented;

			TranslatedImage image = GetComponent <TranslatedImage>();

			// Null sprites are dropped, so Languages and Images stay the same length and every
			// name can be read.
			data.Save(image.Translations.GetDictionaryData ().Where(x => x.Value != null).ToList());
			
			return Serializer.SaveScriptData <TranslatedImageData> (data);
		}
		
		
		/**
		 * <summary>Restores appropriate GameObject values from a string.</summary>
		 * <param name = "stringData">The data, serialised as a string</param>
		 */
		public override void LoadData(string stringData, bool restoringSaveFile)
		{
			TranslatedImageData data = Serializer.LoadScriptData<TranslatedImageData>(stringData);
			if (data == null)
            {
                return;
            }
			SavePrevented = data.savePrevented;
			if (savePrevented) return;

			TranslatedImage image = GetComponent<TranslatedImage>();

			//load it
			image.Load(data.Languages, data.Images.Select(AssetLoader.RetrieveSprites).ToArray());
		}

	}


	[System.Serializable]
	public class TranslatedImageData : RememberData
	{
		public string[] Languages;
		public string[] Images;
		
        public TranslatedImageData () { }

		/// <summary>
		/// Fills two parallel arrays from the pairs: index i of Languages goes with index i of
		/// Images.
		/// </summary>
		public void Save(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, Sprite>> translations)
		{
			int count = translations.Count;
			Languages = new string[count];
			Images = new string[count];

			for (int i = 0; i < count; i++)
			{
				var pair = translations[i];
				Languages[i] = pair.Key;
				// Pair values must not be null here; the caller filters them out.
				Images[i] = pair.Value.name;
			}
		}
	}

}
