namespace AC
{
	
	/** Specifies enabled/disabled states */
	[System.Serializable]
	public enum ChangeType { Enable, Disable };
	
}
