/*
 * A Button for one entry of a saves list that tracks its own colour state instead of relying on
 * Selectable's. Update shows Selected whenever the parent list's eventSlot equals this button's
 * index. DoStateTransition filters Unity's state changes: controller selection appears as
 * Highlighted, and hover highlights only buttons that are not list-selected. UpdateColor records
 * the state and cross-fades the target Image. The directional lookups prefer the explicitly
 * assigned navigation targets and fall back to Unity's automatic search.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class SaveGameButton : Button
{
    private int saveIndex;
    private MenuSavesList parentSavesList;
    private SelectionState currentState;

    protected override void OnEnable()
    {
        // Starts every enable from Normal instantly, so a recycled button does not keep an earlier
        // entry's colour.
        UpdateColor(SelectionState.Normal, true);
        base.OnEnable();
    }

    public bool IsSaveHighlighted => currentState == SelectionState.Highlighted;


    /// <summary>
    /// Must be called before Update can show the Selected colour. Until then parentSavesList is
    /// null and the button never counts as selected.
    /// </summary>
    public void SetSaveIndex(MenuSavesList savesList, int index)
    {
        parentSavesList = savesList;
        saveIndex = index;
    }

    public void Update()
    {
        // The list's eventSlot, not the EventSystem, decides the Selected look.
        var expectedSelected = parentSavesList != null && parentSavesList.eventSlot == saveIndex;
        if (expectedSelected && currentState != SelectionState.Selected)
        {
            UpdateColor(SelectionState.Selected, false);
        }
        else if (!expectedSelected && currentState == SelectionState.Selected)
        {
            UpdateColor(SelectionState.Normal, false);
        }
    }

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController && state == SelectionState.Selected)
        {           
            UpdateColor(SelectionState.Highlighted, instant);
            return;
        }

        // Hover over the list-selected button is ignored so its Selected colour stays.
        if(currentState != SelectionState.Selected && state == SelectionState.Highlighted)
        {
            UpdateColor(SelectionState.Highlighted, instant);
            return;
        }
        
        // Other states, such as Pressed and Disabled, change nothing. A Normal transition can
        // clear Selected, but Update restores it on the next frame if the slot still matches.
        if (state == SelectionState.Normal)
            UpdateColor(SelectionState.Normal, instant);
    }

    private void UpdateColor(SelectionState state, bool instant)
    {
        // Recorded even when no fade is drawn, so the state checks stay accurate on inactive
        // objects or without an Image.
        currentState = state;
        var color = state == SelectionState.Highlighted
            ? colors.highlightedColor
            : state == SelectionState.Selected
                ? colors.selectedColor
                : colors.normalColor;
        var targetImage = targetGraphic as Image;
        if (gameObject.activeInHierarchy && targetImage != null)
        {
            targetImage.CrossFadeColor(color * colors.colorMultiplier, instant ? 0.0f : colors.fadeDuration, true, true);
        }
    }


    /// <summary>
    /// Explicit targets are returned whenever they are set, before Unity's own lookup.
    /// </summary>
    public override Selectable FindSelectableOnUp()
    {
        if (navigation.selectOnUp != null)
        {
            return navigation.selectOnUp;
        }
        return base.FindSelectableOnUp();
    }
    public override Selectable FindSelectableOnDown()
    {
        if (navigation.selectOnDown != null)
        {
            return navigation.selectOnDown;
        }
        return base.FindSelectableOnDown();
    }
    public override Selectable FindSelectableOnLeft()
    {
        if (navigation.selectOnLeft != null)
        {
            return navigation.selectOnLeft;
        }
        return base.FindSelectableOnLeft();
    }
    public override Selectable FindSelectableOnRight()
    {
        if (navigation.selectOnRight != null)
        {
            return navigation.selectOnRight;
        }
        return base.FindSelectableOnRight();
    }
}
