/*
 * Toggle that records pointer hover, mirrors its Selected state onto a Hotspot on the same object
 * under any input method, and prefers explicitly assigned navigation targets over the automatic
 * search.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomToggle : Toggle
{
    public bool isHighlighted;

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        base.DoStateTransition(state, instant);
        Hotspot hotspot = GetComponent<Hotspot>();
        // Unlike CustomButton, this ignores input method and cutscene state.
        if (hotspot)
        {
            // Every state other than Selected, including Highlighted, deselects the hotspot.
            if (state == SelectionState.Selected)
            {
                hotspot.Select();
            }
            else
            {
                hotspot.Deselect();
            }
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        isHighlighted = true;
        base.OnPointerEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        isHighlighted = false;
        base.OnPointerExit(eventData);
    }

    public override Selectable FindSelectableOnUp()
    {
        // A missing or destroyed target tests false here, so the automatic search is used instead.
        if (navigation.selectOnUp)
        {
            return navigation.selectOnUp;
        }
        return base.FindSelectableOnUp();
    }

    public override Selectable FindSelectableOnDown()
    {
        if (navigation.selectOnDown)
        {
            return navigation.selectOnDown;
        }
        return base.FindSelectableOnDown();
    }

    public override Selectable FindSelectableOnLeft()
    {
        if (navigation.selectOnLeft)
        {
            return navigation.selectOnLeft;
        }
        return base.FindSelectableOnLeft();
    }

    public override Selectable FindSelectableOnRight()
    {
        if (navigation.selectOnRight)
        {
            return navigation.selectOnRight;
        }
        return base.FindSelectableOnRight();
    }
}
