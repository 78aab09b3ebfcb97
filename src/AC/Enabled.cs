namespace AC
{

	/** Enabled, Disabled, or ChangePlayerAction, for use by ActionPlayer */
	[System.Serializable]
	public enum Enabled { Enable, Disable, ChangePlayerAction };

}
