namespace AC
{

	/**
	 * A Remember component that stores the notebook's notes and phone numbers and the map locations' flags.
	 */
	public class RememberGlobals : Remember
	{
		
		/**
		 * <summary>Serialises the notebook and location data into a string.</summary>
		 * <returns>The data, serialised as a string</returns>
		 */
		public override string SaveData ()
		{
			GlobalSaveData data = new GlobalSaveData (Notebook.m_lNotes.Count, Notebook.m_lPhoneNumbers.Count, LocationHandler.lLocations.Length);
			data.objectID = constantID;
			data.savePrevented = savePrevented;
			for (int i = 0; i < data.m_lNotes.Length; i++)
				data.m_lNotes[i] = (byte) Notebook.m_lNotes[i];
			for (int i = 0; i < data.m_lPhoneNumbers.Length; i++)
				data.m_lPhoneNumbers[i] = (byte) Notebook.m_lPhoneNumbers[i];
			for (int i = 0; i < data.m_bLocationsAdded.Length; i++)
			{
				data.m_bLocationsAdded[i] = LocationHandler.lLocations[i].bUnlocked;
				data.m_bLocationsGreyedOut[i] = LocationHandler.lLocations[i].bGreyedOut;
			}
			return Serializer.SaveScriptData <GlobalSaveData> (data);
		}
		
		
		/**
		 * <summary>Restores the notebook and location data from a string.</summary>
		 * <param name = "stringData">The string data to load from</param>
		 */
		public override void LoadData (string stringData)
		{
			GlobalSaveData data = Serializer.LoadScriptData <GlobalSaveData> (stringData);
			if (data == null) return;
			SavePrevented = data.savePrevented;
			if (savePrevented) return;

			Notebook.m_lNotes.Clear ();
			foreach (byte note in data.m_lNotes)
				Notebook.m_lNotes.Add ((eNote) note);
			Notebook.m_lPhoneNumbers.Clear ();
			foreach (byte number in data.m_lPhoneNumbers)
				Notebook.m_lPhoneNumbers.Add ((ePhoneNumber) number);
			for (int i = 0; i < data.m_bLocationsAdded.Length; i++)
			{
				LocationHandler.lLocations[i].bUnlocked = data.m_bLocationsAdded[i];
				LocationHandler.lLocations[i].bGreyedOut = data.m_bLocationsGreyedOut[i];
			}
		}


	}

}
