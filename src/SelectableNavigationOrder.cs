/*
 * Turns a Selectable's UI navigation off or on whenever the menus' current navigation order or the
 * input method changes. While it is off, the previous Navigation is held in savedNavigation so
 * that it can be restored exactly.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class SelectableNavigationOrder : MonoBehaviour
{
	public int NavigationOrder;

	private Selectable selectable;

	private Navigation? savedNavigation;

	private void OnEnable()
	{
		EventManager.OnNavigationOrderChanged += OnNavigationOrderChanged;
		RewiredInputListener.InputMethodChanged += OnInputMethodChanged;
	}

	private void OnDisable()
	{
		EventManager.OnNavigationOrderChanged -= OnNavigationOrderChanged;
		RewiredInputListener.InputMethodChanged -= OnInputMethodChanged;
	}

	// Start is called before the first frame update
	void Start()
	{
		selectable = GetComponent<Selectable>();

		UpdateNavigation();
	}

	private void OnInputMethodChanged(InputMethod newMethod)
	{
		UpdateNavigation();
	}

	private void OnNavigationOrderChanged(int newNavigationOrder)
	{
		UpdateNavigation();
	}

	/// <summary>
	/// Navigation stays on only with keyboard or controller input and a NavigationOrder at least
	/// the current one. For example, order 2 stays enabled at current order 1 but not at 3.
	/// </summary>
	private void UpdateNavigation()
	{
		// Enable navigation if this selectable's order is at least the current order
		if (NavigationOrder >= KickStarter.playerMenus.currentNavigationOrder
		    && KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
		{
			EnableNavigation();
			return;
		}

		DisableNavigation();
	}

	private void EnableNavigation()
	{
		if (savedNavigation.HasValue)
		{
			selectable.navigation = savedNavigation.Value;
			savedNavigation = null;
		}
	}

	private void DisableNavigation()
	{
		// The HasValue check stops a repeated disable from overwriting the saved settings with
		// mode None.
		if (selectable != null && !savedNavigation.HasValue)
		{
			savedNavigation = selectable.navigation;
			selectable.navigation = new Navigation() { mode = Navigation.Mode.None };
		}
	}
}
