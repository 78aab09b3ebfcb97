/*
 * Lets a scene object take away the player's current inventory and give it back later, and keeps
 * that stash in save games. InventoryStash is the saved component: SaveData and LoadData serialize
 * its InventoryData. InventoryData records the item IDs and clears the inventory, then later
 * re-adds each recorded ID and forgets the record.
 */
using System;
using UnityEngine;

namespace AC
{
    public class InventoryStash : Remember
    {
        public InventoryData invData;

        override public string SaveData()
        {
            return Serializer.SaveScriptData<InventoryData>(invData);
        }


        override public void LoadData(string stringData)
        {

            invData = Serializer.LoadScriptData<InventoryData>(stringData);
        }
        public void StashInventory()
        {
            invData.RecordCurrentInv();
        }
        public void RetrieveInventory()
        {
            invData.RestoreRecordedInv();
        }
    }

    [Serializable]
    public class InventoryData : RememberData
    {
        public int[] lInvIDs;
        public void RecordCurrentInv()
        {
            // Stashing is ignored while a non-empty stash exists, so a second stash before
            // retrieval does nothing. A stash taken from an empty inventory counts as empty and
            // can be overwritten.
            if (lInvIDs == null || lInvIDs.Length == 0)
            {
                lInvIDs = new int[KickStarter.runtimeInventory.localItems.Count];
                for (int i = 0; i < lInvIDs.Length; i++)
                {
                    lInvIDs[i] = KickStarter.runtimeInventory.localItems[i].id;
                }
                KickStarter.runtimeInventory.RemoveAll();
            }

        }
        public void RestoreRecordedInv()
        {
            if (lInvIDs != null)
            {
                KickStarter.runtimeInventory.RemoveAll();
                for (int j = 0; j < lInvIDs.Length; j++)
                {
                    // Each recorded ID is added with amount 1, whatever amount it had before.
                    KickStarter.runtimeInventory.Add(lInvIDs[j], 1, false);
                }
                // Clearing the record lets the next StashInventory take a new stash; retrieving
                // with nothing stashed leaves the inventory alone.
                lInvIDs = null;
            }
        }
    }
}
