/*
 * Shows a named menu element only while the current input method matches the one chosen here.
 * Visibility is updated on enable and whenever the input method changes. If no element matches the
 * menu and button names, nothing happens.
 */
using AC;
using UnityEngine;

public class InputSpecificElement : MonoBehaviour
{
	public string MenuName;
	public string ButtonName;
	public InputMethod Input;

	void OnEnable()
	{
		RewiredInputListener.InputMethodChanged += InputChanged;
		UpdateConnected();
	}

	void OnDisable()
	{
		RewiredInputListener.InputMethodChanged -= InputChanged;
	}

	void InputChanged(InputMethod newMethod)
	{
		UpdateConnected();
	}

	void UpdateConnected()
	{
		MenuElement element = PlayerMenus.GetElementWithName(MenuName, ButtonName);
		if (element != null)
		{
			element.IsVisible = KickStarter.settingsManager.inputMethod == Input;
		}
	}
}
