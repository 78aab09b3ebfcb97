// Plain stand-in for the Adventure Creator toolkit: PlayerMenus.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace AC
{
	// Runtime menus are the MenuManager's menus; Update advances their fades.
	public class PlayerMenus : MonoBehaviour
	{
		public static bool overrideExitArrow;
		int navigationOrder;

		/// <summary>
		/// This stub ignores includeInternal and hands back the MenuManager's own list, while
		/// Adventure Creator keeps separate runtime copies of the menus.
		/// </summary>
		public static List<Menu> GetMenus(bool includeInternal = false)
		{
			return KickStarter.menuManager.menus;
		}

		public static Menu GetMenuWithName(string menuName)
		{
			return GetMenus().Find(menu => menu.title == menuName);
		}

		public static MenuElement GetElementWithName(string menuName, string elementName)
		{
			Menu menu = GetMenuWithName(menuName);
			return menu != null ? menu.GetElementWithName(elementName) : null;
		}

		public static bool IsMenuEnabled(string menuName)
		{
			Menu menu = GetMenuWithName(menuName);
			return menu != null && menu.IsEnabled();
		}

		public Menu GetMenuWithCanvas(Canvas canvas)
		{
			return canvas == null ? null : GetMenus().Find(menu => menu.RuntimeCanvas == canvas);
		}

		public bool AnyMenuHidesRoomHighlights()
		{
			return GetMenus().Exists(menu => menu.IsEnabled() && !menu.IsFadingOut() && menu.hidesRoomHotspotHighlights);
		}

		public int currentNavigationOrder
		{
			get { return navigationOrder; }
			set
			{
				navigationOrder = value;
				EventManager.Call_OnNavigationOrderChanged(value);
			}
		}

		public EventSystem EventSystem => EventSystem.current;

		public bool IsEventSystemSelectingObject(GameObject _gameObject)
		{
			return EventSystem != null && _gameObject != null && EventSystem.currentSelectedGameObject == _gameObject;
		}

		public void SelectUIElement(GameObject elementToSelect)
		{
			if (EventSystem != null)
			{
				EventSystem.SetSelectedGameObject(elementToSelect);
			}
		}

		// Selects the first selectable element of the enabled menus.
		public void FindFirstSelectedElement(Menu menuToIgnore = null)
		{
			foreach (Menu menu in GetMenus())
			{
				if (menu == menuToIgnore || !menu.IsEnabled() || menu.IsFadingOut())
				{
					continue;
				}
				foreach (MenuElement element in menu.elements)
				{
					GameObject target = element.IsVisible ? element.GetObjectToSelect(0) : null;
					if (target != null)
					{
						SelectUIElement(target);
						return;
					}
				}
			}
		}

		void Update()
		{
			foreach (Menu menu in GetMenus().ToArray())
			{
				menu.HandleTransition();
			}
		}
	}
}
