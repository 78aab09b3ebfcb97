/*
 * Fills the "Tombstone" menu with this object's sprite and description. On the first TurnOn it
 * caches the menu, its "Text" label and the canvas Image named "Image", and turns literal \n
 * sequences into line breaks. Every TurnOn then sets the sprite, label and translation ID.
 */
using System.Linq;
using UnityEngine;

using AC;
using UnityEngine.UI;

public class Tombstone : MonoBehaviour, ITranslatable
{
	
	public Sprite m_Sprite;
	public string m_Desc;
	
	[HideInInspector] public int m_TranslationID = -1;

	private Image image;
	private MenuLabel text;
	
	private Menu menu;
	
	public void TurnOn()
	{
		if (!menu)
		{
			menu = PlayerMenus.GetMenuWithName("Tombstone");

			if (menu)
			{
				text = menu.GetElementWithName("Text") as MenuLabel;
				Image[] canvasComponents = menu.RuntimeCanvas.GetComponentsInChildren<Image>();
				// First throws if no child Image is named "Image".
				image = canvasComponents.First(x => x.name == "Image");
			}

			if (m_Desc.Contains("\\n")) m_Desc = m_Desc.Replace("\\n", "\n");
		}

		image.sprite = m_Sprite;
		text.label = m_Desc;
		text.lineID = m_TranslationID;
	}

	public string GetTranslatableString(int index)
	{
		return m_Desc.Replace("\\n", "\n");
	}

	public int GetTranslationID(int index)
	{
		return m_TranslationID;
	}
}
