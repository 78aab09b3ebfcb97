/*
 * When the Options menu's Defaults button is clicked, calls ResetToDefault on every OptionsSetting
 * under WindowRoot, including inactive ones.
 */
using AC;
using UnityEngine;

public class SetDefaults : MonoBehaviour
{
    public GameObject WindowRoot;

    private MenuButton defaultButton;

    private void OnEnable()
    {
        defaultButton = PlayerMenus.GetElementWithName("Options", "Defaults") as MenuButton;
        EventManager.OnMenuElementClick += OnClick;
    }

    private void OnDisable()
    {
        EventManager.OnMenuElementClick -= OnClick;
    }

    private void OnClick(Menu _menu, MenuElement _element, int _slot, int buttonpressed)
    {
        if (_element == defaultButton)
        {
            // The true argument includes inactive children, so settings on hidden tabs are reset
            // too.
            var selectables = WindowRoot.GetComponentsInChildren<OptionsSetting>(true);
            foreach (var selectable in selectables)
            {
                selectable.ResetToDefault();
            }
        }
    }
}
