/*
 * Switches the double-click behaviour of this object's Hotspot between doing nothing and
 * triggering its interaction at once.
 */
using UnityEngine;
using AC;

public class DisableMDC : MonoBehaviour {
    private Hotspot hotspot; 

    public void DoesNothing()
    {
        hotspot = GetComponent<Hotspot>();
        if (hotspot != false)
        {
            hotspot.doubleClickingHotspot = DoubleClickingHotspot.DoesNothing;
        }
    }

    public void InstantAction()
    {
        // The hotspot is only fetched in DoesNothing, so this has no effect until that has run.
        if (hotspot != false)
        {
            hotspot.doubleClickingHotspot = DoubleClickingHotspot.TriggersInteractionInstantly;
        }
    }
} 
