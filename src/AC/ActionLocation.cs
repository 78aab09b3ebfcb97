/*
 * Sets the flags of the fast travel location at iLocation in LocationHandler.lLocations. When the
 * location becomes enabled and bPopup is set, it also shows a translatable notice by running an
 * ActionDisplayBottom directly.
 */
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public class ActionLocation : Action, ITranslatable
	{
		
		public int iLocation;
		public enum eLocState { Enabled, Disabled, GreyedOut };
		public eLocState NewState;
		
		/// <summary>
		/// This text is fixed; translation goes through TransID.
		/// </summary>
		private string newLocationText = "New location added"; 

		public bool bPopup;
		public int TransID = -1;
		
		// Constructor
		public ActionLocation ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Scene;
			title = "Fast Travel/Change Status";
			description = "Changes the status of a fast travel location.";
		}
		
		/// <summary>
		/// Returns true only for Enabled, the only state that can show the popup.
		/// </summary>
		private bool SetNewLocState()
		{
			switch( NewState )
			{
				case eLocState.Enabled:
				
					LocationHandler.lLocations[iLocation].bUnlocked = true;
					LocationHandler.lLocations[iLocation].bGreyedOut = false;

					return true;
				
				case eLocState.Disabled:
					LocationHandler.lLocations[iLocation].bUnlocked = false;
					LocationHandler.lLocations[iLocation].bGreyedOut = false;	
				break;
					
				case eLocState.GreyedOut:
					// Greyed out keeps bUnlocked true; ActionGetLocState checks bGreyedOut first,
					// so such a location still reads as greyed out.
					LocationHandler.lLocations[iLocation].bUnlocked = true;
					LocationHandler.lLocations[iLocation].bGreyedOut = true;	
				break;	
			}
			
			return false;
		}

		override public void Skip ()
		{
			// Skip applies the new state but never shows the popup.
			SetNewLocState();
		}
		
		
		override public float Run ()
		{
			if(SetNewLocState() == true && bPopup) {
				ActionDisplayBottom Pop = ScriptableObject.CreateInstance<ActionDisplayBottom> ();
				Pop.stringToDisplay = newLocationText;
				Pop.lineID = TransID;
				Pop.bWaitUntilFinish = false;

				// The popup action's Run is called once and its return value is ignored, so this
				// action ends in the same call.
				Pop.Run();
				
				return 0;

			}
			return 0;
		}

		public string GetTranslatableString (int index)
		{
			return newLocationText;
		}
		
		public int GetTranslationID (int index)
		{
			return TransID;
		}
		
		
	}
}
