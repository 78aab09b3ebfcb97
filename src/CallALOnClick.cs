/*
 * Runs the asset when one menu element, looked up by name in Start, is clicked. Setting the static
 * IgnoreOnceFor to this object's name swallows the next matching click and then clears it.
 */
using UnityEngine;
using AC;

public class CallALOnClick : CallAL
{
	public string MenuName, ElementName;
	MenuElement element;

	/// <summary>
	/// Shared by all instances and compared with each instance's GameObject name.
	/// </summary>
	public static string IgnoreOnceFor;

	public void Start()
	{
		element = PlayerMenus.GetElementWithName(MenuName, ElementName);
	}

	public void OnEnable()
	{
		EventManager.OnMenuElementClick += ClickEvent;
	}

	public void OnDisable()
	{
		EventManager.OnMenuElementClick -= ClickEvent;
	}

	void ClickEvent(Menu _menu, MenuElement _element, int _slot, int buttonpressed)
	{
		if (element == _element)
		{
			if (IgnoreOnceFor != name)
			{
				Call("Click " + name);
			}
			else IgnoreOnceFor = "";
		}
	}
}
