/*
 * Maps button titles in one named menu to actions and calls the matching action when the engine
 * reports a menu element click.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;
using System.Collections.Generic;
using System;
public class ClickInteractions
{
    string menuName;
    Dictionary<string, System.Action> interactions = new Dictionary<string, System.Action>();
    public ClickInteractions(string menuName)
    {
        this.menuName = menuName;
    }

    public void Add(string buttonName, System.Action action)
    {
        // Dictionary.Add throws if the same button name is added twice.
        interactions.Add(buttonName, action);
    }

    public void Register()
    {
        // Each Register adds another subscription, so it must be paired with one Unregister or the
        // actions run more than once.
        EventManager.OnMenuElementClick += OnClick;
    }

    public void Unregister()
    {
        EventManager.OnMenuElementClick -= OnClick;
    }

    private void OnClick(Menu _menu, MenuElement _element, int _slot, int buttonpressed)
    {
        // Clicks in other menus, or on elements with no mapped action, are ignored.
        if (_menu.title == menuName && interactions.ContainsKey(_element.title))
        {
            interactions[_element.title]();
        }
    }

    public MenuButton Get(string name)
    {
        // The as cast gives null when the named element is not a MenuButton.
        return PlayerMenus.GetElementWithName(menuName, name) as MenuButton;
    }
}
