/*
 * Decides which hotspot highlights the pool under the "HotspotHighlight" menu displays, and
 * remembers the last presentation sent to it. Show, ShowAll, Hide and HideAll all update that
 * remembered presentation. Menus flagged to hide room highlights clear it when they turn on or
 * off. After an inventory item is deselected, the remembered presentation is sent again at the end
 * of the frame.
 */
using AC;
using System.Collections;
using System.Linq;
using UnityEngine;

public class HotspotHighlightsSwitcher : MonoBehaviour
{
    private HighlightsPresentation lastPresentation = new HighlightsPresentation(false);

    private HotspotHighlightsPool highlightsPoolPrivate;
    /// <summary>
    /// The lookup is lazy and repeats on every access while no pool is found, so a menu whose
    /// canvas appears later is still picked up.
    /// </summary>
    private HotspotHighlightsPool HighlightsPool
    {
        get
        {
            if (highlightsPoolPrivate == null)
            {
                highlightsPoolPrivate = GetHighlightsPool();
            }
            return highlightsPoolPrivate;
        }
    }

    private bool isShowingAll;

    private HotspotHighlightsPool GetHighlightsPool()
    {
        var menu = PlayerMenus.GetMenuWithName("HotspotHighlight");
        if (menu != null && menu.RuntimeCanvas != null)
        {
            return menu.RuntimeCanvas.GetComponentInChildren<HotspotHighlightsPool>();
        }
        return null;
    }

    private void OnEnable()
    {
        EventManager.OnMenuTurnOn += MenuTurnedOn;
        EventManager.OnMenuTurnOff += MenuTurnedOff;
        EventManager.OnInventoryDeselect += ItemDeselected;
    }

    private void OnDisable()
    {
        EventManager.OnMenuTurnOn -= MenuTurnedOn;
        EventManager.OnMenuTurnOff -= MenuTurnedOff;
        EventManager.OnInventoryDeselect -= ItemDeselected;
    }

    public void Show(HighlightsPresentation presentation)
    {
        isShowingAll = false;
        // A presentation equal to the last one is not forwarded to the pool again.
        if (HighlightsPool != null && !lastPresentation.Equals(presentation))
        {
            // When coming from one hotspot or none, the new presentation skips its fade delay.
            if (lastPresentation.All != null && lastPresentation.All.Count <= 1)
            {
                presentation.SkipFadeDelay = true;
            }

            lastPresentation = presentation;
            HighlightsPool.Show(presentation);
        }
    }

    public void ShowAll()
    {
        var presentation = new HighlightsPresentation(false);
        bool showAll = false;

        if (!isShowingAll)
        {
            var hotspots = FindObjectsOfType<Hotspot>();
            presentation.All.AddRange(hotspots.Where(x => showAll || x.IsOn()));
            presentation.IsShowingAll = true;
            Show(presentation);
            // The flag is set after Show because Show clears it. While it is set, further ShowAll
            // calls do nothing until Show or Hide resets it.
            isShowingAll = true;
        }
    }
    
    private void ItemDeselected(InvItem invItem)
    {
        StartCoroutine(ShowLast());
    }

    private IEnumerator ShowLast()
    {
        // Calls the pool directly and bypasses Show's equality check, so the last set is applied
        // again even though it is unchanged.
        yield return new WaitForEndOfFrame();
        if (HighlightsPool != null)
        {
            HighlightsPool.Show(lastPresentation);
        }
    }

    public void Hide(Hotspot hotspot, bool instant = false)
    {
        isShowingAll = false;
        if (hotspot != null && HighlightsPool != null)
        {
            // Removing the hotspot from the remembered set keeps later comparisons and ShowLast
            // from bringing it back.
            lastPresentation.Remove(hotspot);
            HighlightsPool.Hide(hotspot, instant);
        }
    }

    public void HideAll(bool instant = false)
    {
        Show(new HighlightsPresentation(instant));
    }

    private void MenuTurnedOn(Menu _menu, bool isinstant)
    {
        if (_menu.hidesRoomHotspotHighlights)
        {
            HideAll(isinstant);
        }
    }

    private void MenuTurnedOff(Menu _menu, bool isinstant)
    {
        if (_menu.hidesRoomHotspotHighlights)
        {
            HideAll(isinstant);
        }
    }
}
