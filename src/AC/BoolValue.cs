namespace AC
{
	
	/** A true or false value. */
	[System.Serializable]
	public enum BoolValue { True = 1, False = 0 };
	
}
