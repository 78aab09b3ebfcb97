/*
 * Keeps one named menu on only while keyboard or controller input is in use and no other menu
 * hides room hotspot highlights, and turns the hotspots under HotspotsParent off while it is on.
 * Input-method changes, scene changes and other menus turning on or off all re-run UpdateUI, which
 * compares the wanted state with the menu's current one.
 */
using AC;
using System.Linq;
using UnityEngine;

public class ControllerUIActivation : MonoBehaviour
{
    public string MenuName;
    public Transform HotspotsParent;
    
    public Menu Menu => PlayerMenus.GetMenuWithName(MenuName);
    
    private bool isChangingScene = false;

    private Menu menuTurnedOff; // Set to the menu being turned off when a menu is turned off in order to prevent this from showing up next frame. It needs to be checked in update because the active menus may not have been updated at the time of menu being turned off

    void OnEnable()
    {
        if (string.IsNullOrEmpty(MenuName))
            Debug.LogWarning("Controller UI Activation menu name is not set!");

        RewiredInputListener.InputMethodChanged += InputMethodChanged;

        EventManager.OnBeforeChangeScene += OnChangeScene;
        EventManager.OnMenuTurnOn += OnMenuTurnedOn;
        EventManager.OnMenuTurnOff += OnMenuTurnedOff;
    }

    void OnDisable()
    {
        RewiredInputListener.InputMethodChanged -= InputMethodChanged;

        EventManager.OnBeforeChangeScene -= OnChangeScene;
        EventManager.OnMenuTurnOn -= OnMenuTurnedOn;
        EventManager.OnMenuTurnOff -= OnMenuTurnedOff;

        // isChangingScene is set before a scene change and only cleared here, so the menu stays
        // off until this component is disabled and enabled again.
        isChangingScene = false;
    }

    void Start()
    {
        UpdateUI();
    }

    private void InputMethodChanged(InputMethod newmethod)
    {
        UpdateUI();
    }

    private void OnChangeScene()
    {
        isChangingScene = true;
        UpdateUI();
    }

    private void OnMenuTurnedOn(Menu _menu, bool isinstant)
    {
        // Changes to this menu itself are skipped; only other menus affect whether it should show.
        if (_menu != Menu) // Not us!
        {
            UpdateUI();
        }
    }

    private void OnMenuTurnedOff(Menu _menu, bool isinstant)
    {
        if (_menu != Menu) // Not us!
        {
            menuTurnedOff = _menu;
            UpdateUI();
        }
    }
    
    bool AreRoomHighlightsHidden()
    {
        // True when some other menu that is enabled, not fading out and not the one just turned
        // off hides room hotspot highlights.
        return PlayerMenus.GetMenus().Any(x => x != Menu && x != menuTurnedOff && x.IsEnabled() && !x.IsFadingOut() && x.hidesRoomHotspotHighlights);
    }
    
    bool MenuRunningLongOperation => menuTurnedOff != null && menuTurnedOff.isRunningLongOperation;
    
    void UpdateUI()
    {
        var condition = KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController && !isChangingScene && !MenuRunningLongOperation && !AreRoomHighlightsHidden();

        var isMenuEnabled = Menu.IsEnabled();
        if (condition != isMenuEnabled)
        {
            // Hotspots take the opposite state to the menu: they turn off when the menu turns on
            // and back on when it turns off. Both happen only when the wanted state differs from
            // the menu's, so repeated calls change nothing.
            SetSceneHotspotsState(!condition);
            if (condition)
            {
                Menu.TurnOn(true);
            }
            else
            {
                Menu.TurnOff(true);
            }
        }

        // Cleared after each pass, so the menu just turned off is excluded from only this one
        // evaluation.
        menuTurnedOff = null;
    }

    void SetSceneHotspotsState(bool enabled)
    {
        foreach (var hotspot in HotspotsParent.GetComponentsInChildren<Hotspot>())
        {
            if (enabled)
            {
                hotspot.TurnOn();
            }
            else
            {
                hotspot.TurnOff();
            }
        }
    }
}
