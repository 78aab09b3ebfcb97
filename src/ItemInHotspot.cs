using AC;
using UnityEngine;

/// <summary>
/// Turns its hotspot back on when the matching inventory item is deselected.
/// </summary>
public class ItemInHotspot : MonoBehaviour
{
    [SerializeField] public int itemID;

    //An inventory item was deselected
    public void OnInvDeselect(InvItem invItem)
    {
        InvItem[] inventory = KickStarter.inventoryManager.GetItemsInCategory(1);

        //Check if the deselected item is the one corresponding to the hotspot's item
        if (itemID < inventory.Length && inventory[itemID].id == invItem.id)
        {
            Hotspot hotspot = this.GetComponentInParent<Hotspot>();
            if (hotspot)
            {
                hotspot.TurnOn();
            }
        }
    }

    public void OnEnable()
    {
        EventManager.OnInventoryDeselect += OnInvDeselect;
    }

    public void OnDisable()
    {
        EventManager.OnInventoryDeselect -= OnInvDeselect;
    }
}
