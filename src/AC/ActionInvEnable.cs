/*
 * Re-enables the inventory. It sets the IsInvDisabled and IsInvInvisible globals to false and
 * uploads them, then shows the InGame menu's InvButton if it is faded or hidden. Run fades the
 * button in, and Skip shows it at once.
 */
using UnityEngine;
using System;

namespace AC
{
	[System.Serializable]
	public class ActionInvEnable : Action
	{

		// Constructor
		public ActionInvEnable ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Inventory;
			title = "Enable";
			description = "Enables the inventory.";
		}

		private void EnableInv(bool _bSkip)
		{
			// Sets the global variable for inventory visible and enabled
			GVar _varInvDisable = GlobalVariables.GetVariable("IsInvDisabled");
			GlobalVariables.SetBooleanValue (_varInvDisable.id, false);
			_varInvDisable.Upload (VariableLocation.Global, null);
			
			
			GVar _varInvInvisible = GlobalVariables.GetVariable("IsInvInvisible");
			GlobalVariables.SetBooleanValue (_varInvInvisible.id, false);
			_varInvInvisible.Upload (VariableLocation.Global, null);

			MenuButton invButton = PlayerMenus.GetElementWithName ("InGame", "InvButton") as MenuButton;
			
			// If the button or its UI button is missing, only the variables change.
			if (invButton != null && invButton.uiButton != null)
			{
				// Nothing is shown when the alpha is already 1 and the button is visible.
				if(invButton.uiButton.GetComponent <CanvasGroup>().alpha != 1f 
				   || invButton.IsVisible == false)
				{
					if(_bSkip == true) 
					{
						// The cancel comes before setting alpha and visibility, so a fade still in
						// progress cannot undo them.
						invButton.CancelShowHide();
						invButton.uiButton.GetComponent <CanvasGroup>().alpha =1;
						invButton.IsVisible =true;
					}
					else
					{
						// A hidden button at full alpha is shown with duration 0; a partly faded
						// one, for example at alpha 0.4, fades in over 0.2 seconds.
						invButton.Show (invButton.uiButton.GetComponent <CanvasGroup>().alpha == 1 ? 0 : 0.2f);
					}
				}
			}
		}
		
		
		override public float Run ()
		{
			EnableInv(false);
			
			return 0;
		}
		
		
		override public void Skip ()
		{
			EnableInv(true);
		}
	}
}
