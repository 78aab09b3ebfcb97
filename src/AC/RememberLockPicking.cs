using UnityEngine;

namespace AC
{

    /**
	 * Attach this script to any GameObject to store information about its LockPicking component
	 */
    [AddComponentMenu("Adventure Creator/Save system/Remember Lockpicking")]
    public class RememberLockPicking : Remember
    {

		/**
		 * <summary>Serialises appropriate GameObject values into a string.</summary>
		 * <returns>The data, serialised as a string</returns>
		 */
        public override string SaveData()
        {
            LockPickingData data = new LockPickingData();
            // Only the save-prevented flag is written; nextInSequence and lockPickCombo keep their
            // defaults.
            data.savePrevented = savePrevented;
            
            return Serializer.SaveScriptData <LockPickingData> (data);
        }
        
        
		/**
		 * <summary>Restores appropriate GameObject values from a string.</summary>
		 * <param name = "stringData">The data, serialised as a string</param>
		 */
        public override void LoadData (string stringData)
        {
            LockPickingData data = Serializer.LoadScriptData <LockPickingData> (stringData);
            if (data == null) return;
			SavePrevented = data.savePrevented;
            // Only the flag is restored; no lock state is applied to the scene.
            if (savePrevented) return;
        }
        
	}
	

    [System.Serializable]
    public class LockPickingData : RememberData
    {
        public int nextInSequence;
        public int[] lockPickCombo;

        public LockPickingData () { }
    }

}
