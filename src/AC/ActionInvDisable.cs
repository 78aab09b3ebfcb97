/*
 * Disables the inventory. It sets the global booleans IsInvDisabled to true and IsInvInvisible to
 * bFadeOutBag, uploads each one, and hides the InGame menu's InvButton when bFadeOutBag is set.
 */
using UnityEngine;
using System;

namespace AC
{
	[System.Serializable]
	public class ActionInvDisable : Action
	{

		// Properties
		public bool bFadeOutBag = false;


		// Constructor
		public ActionInvDisable ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Inventory;
			title = "Disable";
			description = "Disables the inventory.";
		}

		/// <summary>
		/// _bSkip selects the instant result used by Skip over the fade used by Run.
		/// </summary>
		private void DisableInv(bool _bSkip)
		{
			// Sets the global variable for invisible and disabled
			GVar _varInvDisable = GlobalVariables.GetVariable("IsInvDisabled");
			GlobalVariables.SetBooleanValue (_varInvDisable.id, true);
			_varInvDisable.Upload (VariableLocation.Global, null);
			
			
			GVar _varInvInvisible = GlobalVariables.GetVariable("IsInvInvisible");
			// With bFadeOutBag false, IsInvInvisible is written as false, even if it was true
			// before.
			GlobalVariables.SetBooleanValue (_varInvInvisible.id, bFadeOutBag);
			_varInvInvisible.Upload (VariableLocation.Global, null);
			
			if (bFadeOutBag)
			{
				// Gets the Inventory Bag. 
				MenuButton invButton = PlayerMenus.GetElementWithName ("InGame", "InvButton") as MenuButton;
				// On skip, any running show or hide is cancelled and the button is made invisible
				// at once with alpha 0; otherwise it fades out over 0.2 seconds.
				if(_bSkip == true) 
				{
					invButton.CancelShowHide();
					invButton.IsVisible =false;
					invButton.uiButton.GetComponent <CanvasGroup>().alpha =0;
				}
				else
				{
					invButton.Hide(0.2f); // Fade me out. 
				}
				
			}
		}
		
		
		override public float Run ()
		{
			DisableInv(false);	
			return 0;
		}
		

		override public void Skip ()
		{		
			DisableInv(true);
		}

	}
}
