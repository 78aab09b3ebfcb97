/*
 * Menu element wrapping one Unity UI Selectable, with a single slot and not clickable by default.
 * DuplicateSelf resets a new instance through Declare, then copies the reference and base data.
 * LoadUnityUI relinks the Selectable from the canvas. PreDisplay keeps the Selectable's GameObject
 * active state matched to IsVisible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AC
{

	public class MenuCustomSelectable : MenuElement
	{

		public Selectable selectable;

		public override void Declare ()
		{
			base.Declare ();
			selectable = null;
			isVisible = true;
			isClickable = false;

			numSlots = 1;
			SetSize (new Vector2 (10f, 5f));
		}


		public override MenuElement DuplicateSelf (bool fromEditor, bool ignoreUnityUI)
		 {
			MenuCustomSelectable newElement = CreateInstance<MenuCustomSelectable>();
			// Declare runs first so the defaults are set, then CopySelectable overwrites them with
			// this element's values.
			newElement.Declare ();
			newElement.CopySelectable (this);

		 	return newElement;
		 }


		private void CopySelectable (MenuCustomSelectable _element)
		{
			selectable = _element.selectable;
			base.Copy (_element);
		}


		override public void LoadUnityUI (Menu _menu, Canvas canvas)
		{
			selectable = LinkUIElement<Selectable>(canvas);

			base.LoadUnityUI (_menu, canvas);
		}


		override public GameObject GetObjectToSelect (int slotIndex = 0)
		{
			if (selectable != null && IsVisible)
			{
				// A saved navigation value for the slot makes this return null even when the
				// Selectable is set.
				if (GetSavedNavigation (slotIndex).HasValue)
				{
					return null;
				}

				return selectable.gameObject;
			}
			return null;
		}



		
		public override void PreDisplay (int _slot, int languageNumber, bool isActive)
		{
			if (selectable == null)
			{
				// Only logs; the base PreDisplay still runs.
				Debug.LogError ("Panel '" + title + "' is missing image reference.");
			}

			// Update visibility
			if (selectable != null && IsVisible != selectable.gameObject.activeSelf)
			{
				selectable.gameObject.SetActive (IsVisible);
			}

			
			base.PreDisplay (_slot, languageNumber, isActive);
		}


		public override Selectable GetSelectable (int slotIndex = 0)
		{
			return selectable;
		}

	}

}
