namespace AC
{
	
	/** Whether an ActionList should be Global or Local */
	[System.Serializable]
	public enum GlobalLocal
	{
		/** The ActionList will be assigned to the Global level of ActionLists, and persist through all scenes. */
		Global,
		/** The ActionList will be local, and unload at the end of the scene */
		Local
	};
	
}
