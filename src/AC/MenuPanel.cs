using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace AC
{

	/**
	 * An element that shows an Image on-screen.
	 * This is normally used to show the background of a Menu.
	 */
	public class MenuPanel : MenuElement
	{

		/** The Image that is shown on-screen */
		public Image panel;

		public bool canSelect = true;

		public bool hasChildren = false;

		public List<string> children = new List<string> ();

		bool waitForTransitionFinish = false;


		/**
		 * Initialises the element when it is first created.
		 */
		public override void Declare ()
		{
			base.Declare ();
			panel = null;
			isVisible = true;
			isClickable = false;

			numSlots = 1;
			SetSize (new Vector2 (10f, 5f));
		}


		 /**
		 * <summary>Creates and returns a new Panel element, copied from this one.</summary>
		 * <param name = "fromEditor">If True, the duplication is occurring from within the editor, not at runtime</param>
		 * <returns>The duplicated element</returns>
		 */
		public override MenuElement DuplicateSelf (bool fromEditor, bool ignoreUnityUI)
		 {
			MenuPanel newElement = CreateInstance<MenuPanel>();
			newElement.Declare ();
			newElement.CopyPanel (this);

		 	return newElement;
		 }


		/**
		 * Copies the values of another Panel element to itself.
		 * @param _element The element to copy from.
		 */
		private void CopyPanel (MenuPanel _element)
		{
			panel = _element.panel;

			canSelect = _element.canSelect;
			hasChildren = _element.hasChildren;
			children = new List<string> (_element.children);

			base.Copy (_element);
		}


		/**
		 * <summary>Initalises references to its UI element counterpart</summary>
		 * <param name = "_menu">The element's parent Menu</param>
		 * <param name = "canvas">The Canvas of the Menu</param>
		 */
		override public void LoadUnityUI (Menu _menu, Canvas canvas)
		{
			panel = LinkUIElement<Image>(canvas);

			base.LoadUnityUI (_menu, canvas);
		}


		/**
		 * <summary>Gets the Unity UI GameObject associated with this Element.</summary>
		 * <param name = "slotIndex">The index number of the slot to get the GameObject of. If the Menu is not a grid-based layout, this will be ignored.</param>
		 * <returns>The Unity UI GameObject associated with this Element. If this Element does not have an associated Unity UI GameObject, then null will be returned.</returns>
		 */
		override public GameObject GetObjectToSelect (int slotIndex = 0)
		{
			if (panel && canSelect && IsVisible)
			{
				// A saved navigation choice for this slot takes precedence, so no object is
				// returned here.
				if (GetSavedNavigation (slotIndex).HasValue)
				{
					return null;
				}

				return panel.gameObject;
			}
			return null;
		}


		/**
		 * <summary>Gets whether the Element can be selected with controller-based navigation.</summary>
		 * <param name = "slotIndex">The index number of the slot in question</param>
		 * <returns>True if the Element can be selected with controller-based navigation.</returns>
		 */
		public override bool IsSelectable (int slotIndex)
		{
			// Depends only on canSelect, unlike GetObjectToSelect, which also needs a panel and
			// visibility.
			return canSelect;
		}
		
		
		/**
		 * Updates the Panel's state.
		 * @param _slot Ignored for Panel elements, as they have no slots to update.
		 * @param isActive Ignored for Panel elements, as their appearance do not vary with the "active" state.
		 * @param languageNumber The index number of the language to display text in, if the game is currently in multiple-language mode
		 */
		public override void PreDisplay (int _slot, int languageNumber, bool isActive)
		{
			if (panel == null)
			{
				Debug.LogError ("Panel '" + title + "' is missing image reference.");
			}

			// Update visibility
			if (panel != null && IsVisible != panel.gameObject.activeSelf)
			{
				panel.gameObject.SetActive (IsVisible);
			}
			
			base.PreDisplay (_slot, languageNumber, isActive);
		}


		/**
		 * Turns the Element on.
		 */
		public override float Show (float _fadeTime)
		{
			// Enable props
			SetChildVisibility (true);

			return base.Show (_fadeTime);
		}


		/**
		 * Turns the Element off.
		 */
		public override float Hide (float _fadeTime)
		{
			// Disable props
			if (_fadeTime > 0f)
			{
				// With a fade, the children are hidden only after the transition ends, in
				// HandleTransition.
				waitForTransitionFinish = true;
			}
			else
			{
				SetChildVisibility (false);
			}
			
			return base.Hide (_fadeTime);
		}


		/**
		 * Handles fade in and/ or out each frame. This function is called by the Menu Manager if the game is not paused, or if the Menu is set to show whilst paused.
		 */
		public override void HandleTransition ()
		{
			base.HandleTransition ();

			// Disable props
			if (waitForTransitionFinish && !isFading)
			{
				// Uses the visibility at the end of the fade, so a Show during the fade leaves the
				// children on.
				SetChildVisibility (IsVisible);
				waitForTransitionFinish = false;
			}
		}


		void SetChildVisibility (bool visible)
		{
			List<MenuElement> elements = new List<MenuElement>();
			foreach (string childName in children)
			{
				MenuElement element = parentMenu.GetElementWithName (childName);

				if (element == null)
				{
					Debug.LogError ("Panel child " + childName + " cannot be found!");
					// A missing child is logged and skipped; the others are still set.
					continue;
				}

				elements.Add (element);
			}

			// Sets all found children at once, even if some names could not be found.
			MenuElement.BulkSetVisibility (elements, visible);
		}
		
	}

}
