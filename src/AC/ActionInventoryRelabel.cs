/*
 * Replaces the label of a held inventory item. AssignValues lets parameters override the item ID,
 * the label and its translation line ID. Run writes these to the runtime item, and the
 * ITranslatable methods expose the label for translation.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionInventoryRelabel : Action, ITranslatable
	{

		public int invID;
		public int invParameterID = -1;
		private int invNumber;

		public string newLabel;
		public int newLabelParameterID = -1;
		public int newLabelLineID = -1;


		// Constructor
		public ActionInventoryRelabel ()
		{
			this.isDisplayed = true;
			this.category = ActionCategory.Inventory;
			this.title = "Set label";
			this.description = "Sets the label of an inventory item. Items are defined in the Inventory Manager.";
		}


		override public void AssignValues (List<ActionParameter> parameters)
		{
			invID = AssignInvItemID (parameters, invParameterID, invID);
			newLabel = AssignString (parameters, newLabelParameterID, newLabel);
			// The same parameter feeds both the label and its line ID, so one parameter sets the
			// text and its translation together.
			newLabelLineID = AssignLineID (parameters, newLabelParameterID, newLabelLineID);
		}


		override public float Run ()
		{
			// Without a runtime inventory, the action changes nothing and ends.
			if (KickStarter.runtimeInventory)
			{
				// GetItem returns null for an item that is not held, which is left as it is.
				InvItem item = KickStarter.runtimeInventory.GetItem (invID);
				if (item != null)
				{
					item.altLabel = newLabel;
					item.lineID = newLabelLineID;
					// Both altLabel and lineID are replaced together, so the translated text
					// matches the new label.
					item.ForceAltLabelUntilSettingNextLineID = false;
				}
			}

			return 0;
		}


		/// <summary>
		/// Builds the action from code; translationID defaults to -1 when it is not given.
		/// </summary>
		public static ActionInventoryRelabel CreateNew_Relabel (int itemID, string newLabel, int translationID = -1)
		{
			ActionInventoryRelabel newAction = CreateInstance <ActionInventoryRelabel>();
			newAction.invID = itemID;
			newAction.newLabel = newLabel;
			newAction.newLabelLineID = translationID;
			return newAction;
		}


		/// <summary>
		/// There is only one translatable string, so index is ignored here and in GetTranslationID.
		/// </summary>
		public string GetTranslatableString (int index)
		{
			return newLabel;
		}

		
		public int GetTranslationID (int index)
		{
			return newLabelLineID;
		}
		
	}

}
