using UnityEngine;

namespace AC
{

    /**
	 * Attach this script to any GameObject to save its on/off state.
	 */
    [AddComponentMenu("Adventure Creator/Save system/Remember Enabled")]
    public class RememberEnabled : Remember
    {

        /** The initial on/off state of the GameObject */
        public AC_OnOff startState = AC_OnOff.On;

        /// <summary>
        /// Set only after a successful LoadData, so Awake does not switch the object back to its
        /// start state once saved data has been applied.
        /// </summary>
        private bool loadedData;
        

        /**
         * Awake is called when the script instance is being loaded.
         */
        public void Awake ()
		{
            // Keeps the component registered with the state handler while its GameObject is
            // inactive, so it can still be saved and loaded.
            stayRegistered = true;

            if (loadedData)
            {
                return;
            }

            // Only at play time: deactivating in edit mode would change the scene asset itself.
            if (GameIsPlaying () && startState == AC_OnOff.Off)
            {
                gameObject.SetActive (false);

                if (KickStarter.stateHandler)
                {
                    // An inactive object may not be found again by a normal scene search, so it is
                    // handed to the state handler directly.
                    KickStarter.stateHandler.Register (this);
                }
            }
        }
        
        
		/**
		 * <summary>Serialises appropriate GameObject values into a string.</summary>
		 * <returns>The data, serialised as a string</returns>
		 */
        public override string SaveData()
        {
            EnabledData enabledData = new EnabledData();

            enabledData.objectID = constantID;
			enabledData.savePrevented = savePrevented;

            // activeSelf is used rather than activeInHierarchy, so a child hidden only by its
            // parent is still saved as on.
            enabledData.isEnabled = gameObject.activeSelf;
            
            return Serializer.SaveScriptData <EnabledData> (enabledData);
        }


        /**
		 * <summary>Restores appropriate GameObject values from a string.</summary>
		 * <param name = "stringData">The data, serialised as a string</param>
		 */
        public override void LoadData(string stringData)
        {
            EnabledData data = Serializer.LoadScriptData <EnabledData> (stringData);
			if (data == null)
            {
                // If the data cannot be read, the start state in Awake still applies.
                loadedData = false;
				return;
			}
			SavePrevented = data.savePrevented;
            // When saving is prevented, the saved on/off state is ignored and the current state is
            // kept.
            if (savePrevented) return;

            gameObject.SetActive (data.isEnabled);

            // As in Awake, an object switched off by loading must be registered so later saves
            // still reach it.
            if (!data.isEnabled && KickStarter.stateHandler)
            {
                KickStarter.stateHandler.Register (this);
            }

            loadedData = true;
        }
	}


    [System.Serializable]
    public class EnabledData : RememberData
	{
        public bool isEnabled;

        public EnabledData () { }
	}

}
