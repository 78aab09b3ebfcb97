/*
 * Changes one or more buttons on a hotspot resolved at runtime. DoChange picks the buttons from
 * interactionType and invID, and SetupButton applies changeType to each one: enable, disable, or
 * set a new player action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionHotspotChangeInteraction : Action
	{

		public int constantID = 0;
		public int parameterID = -1;
		public AC.Hotspot hotspot;
		protected Hotspot runtimeHotspot;

		public CursorIcon icon;
		public Enabled changeType;
		public InteractionType interactionType;
		public PlayerAction playerAction;
		public int invID;


		public ActionHotspotChangeInteraction ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Hotspot;
			title = "Change interaction";
			description = "Extended version of ActionInteraction.cs.";
		}


		override public void AssignValues (List<ActionParameter> parameters)
		{
			runtimeHotspot = AssignFile<AC.Hotspot> (parameters, parameterID, constantID, hotspot);
		}
		
		
		override public float Run ()
		{
			// With no hotspot resolved, the action does nothing and ends.
			if (runtimeHotspot == null) return 0;
			
			DoChange ();
					
			return 0;			
		}

		// modified function to support additional Interaction changes.
		void SetupButton(HotspotButton UseBtn) {
			// A null button is ignored. For inventory buttons whose new action walks to the
			// hotspot or a marker, ChangePlayerAction also sets faceAfter; this code never clears
			// it.
			if (UseBtn != null) {
				if(changeType == Enabled.Enable) { // Enabled = 0
					UseBtn.isDisabled = false;
				} else if (changeType == Enabled.Disable) {
					UseBtn.isDisabled = true;
				} else if (changeType == Enabled.ChangePlayerAction) {
					UseBtn.playerAction = playerAction;
					if (interactionType == InteractionType.Inventory) {
						if (playerAction == PlayerAction.WalkToMarker || playerAction == PlayerAction.WalkTo) { 
							UseBtn.faceAfter = true;
						}
					}
				}
			}
		}


		void DoChange()
		{
			// Use interactions change only the first use button.
			if (interactionType == InteractionType.Use)
			{
				SetupButton (runtimeHotspot.GetFirstUseButton ());
				
			}
			else if (interactionType == InteractionType.Inventory)
			{
				// With 3 inventory buttons: invID 1 changes invButtons[1]. invID 3 changes only
				// the unhandled button. invID 4 or more changes all three buttons plus the
				// unhandled one.
				if (invID >= runtimeHotspot.invButtons.Count)
				{
					if (invID > runtimeHotspot.invButtons.Count)
					{
						for (int i=0; i<runtimeHotspot.invButtons.Count; i++)
						{
							SetupButton (runtimeHotspot.invButtons[i]);
						}
					}
					SetupButton (runtimeHotspot.unhandledInvButton);
				}
				else
				{
					SetupButton (runtimeHotspot.invButtons[invID]);
				}
			}
		}

		
		/// <summary>
		/// Builds the action from code with only the target hotspot set; every other field keeps
		/// its default.
		/// </summary>
		public static ActionHotspotChangeInteraction CreateNew (Hotspot hotspotToAffect)
		{
			ActionHotspotChangeInteraction newAction = ScriptableObject.CreateInstance <ActionHotspotChangeInteraction>();
			newAction.hotspot = hotspotToAffect;
			return newAction;
		}

	}

}
