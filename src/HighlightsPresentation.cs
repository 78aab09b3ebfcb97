/*
 * Holds one highlight request for hotspotHighlights.Show: the hotspots to draw, the selected one
 * and display flags. Add and AddSelected return the instance so calls can chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AC;

public class HighlightsPresentation
{
    public List<Hotspot> All {get;} = new List<Hotspot>();
    public Hotspot Selected {get; private set; }
    public Hotspot PlayerMovingTo;
    public bool Instant {get; set;}
    public bool IsShowingAll {get; set;}
    public bool ShowIcons {get;set;}
    public bool SkipFadeDelay = false;
    public bool NoCamChange = false;
    public HighlightsPresentation(bool instant = false)
    {
        Instant = instant;
    }

    public HighlightsPresentation Add(Hotspot hotspot)
    {
        All.Add(hotspot);
        return this;
    }

    public HighlightsPresentation AddSelected(Hotspot selected)
    {
        // The selected hotspot is also put in All. Calling this twice keeps both in All, but only
        // the last is Selected.
        All.Add(selected);
        Selected = selected;
        return this;
    }

    public void Remove(Hotspot hotspot)
    {
        All.Remove(hotspot);
        // Clears Selected whichever hotspot is removed.
        Selected = null;
    }

    protected bool Equals(HighlightsPresentation other)
    {
        // Order-sensitive. Requests that differ only in ShowIcons, IsShowingAll or SkipFadeDelay
        // are equal. The hash uses a subset of these fields, so equal requests hash alike.
        return All.SequenceEqual(other.All) && Selected == other.Selected && Instant == other.Instant && PlayerMovingTo == other.PlayerMovingTo && NoCamChange == other.NoCamChange;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((HighlightsPresentation) obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = (All != null ? All.Aggregate(0, (hash, hotspot) => (hash * 397) ^ (hotspot != null ? hotspot.GetHashCode() : 0)) : 0);
            hashCode = (hashCode * 397) ^ (Selected != null ? Selected.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ Instant.GetHashCode();
            return hashCode;
        }
    }
}
