namespace AC
{

	/**
	 * A Remember component that stores no data of its own.
	 */
	public class RememberGlobals : Remember
	{
		
		/**
		 * <summary>Serialises GameObject data into a string - always a blank string for this script.</summary>
		 * <returns>An empty string</returns>
		 */
		public override string SaveData ()
		{
			// There is nothing to save, so an empty string is returned and LoadData ignores its
			// input.
			return "";
		}
		
		
		/**
		 * <summary>Restores GameObject data from a string - does nothing for this script.</summary>
		 * <param name = "stringData">The string data to load from</param>
		 */
		public override void LoadData (string stringData)
		{
		}


	}

}
