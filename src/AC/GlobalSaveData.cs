/*
 * Serializable save record for notebook note and phone-number bytes and two flag arrays per map
 * location.
 */
using System;

namespace AC
{

	[Serializable]
	public class GlobalSaveData : RememberData
	{
		public byte[] m_lNotes;
		public byte[] m_lPhoneNumbers;
		public bool[] m_bLocationsAdded;
		public bool[] m_bLocationsGreyedOut;

		/// <summary>
		/// Both location arrays use numLocations, so index i describes the same location in each.
		/// </summary>
		public GlobalSaveData(int numNotes, int numPhoneNumbers, int numLocations)
		{
            m_lNotes = new byte[numNotes];
			m_lPhoneNumbers = new byte[numPhoneNumbers];
			m_bLocationsAdded = new bool[numLocations];
			m_bLocationsGreyedOut = new bool[numLocations];
		}
    };

}
