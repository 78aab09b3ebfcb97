namespace AC
{

	/** During gameplay, the cursor can be forceably locked or unlocked. */
	[System.Serializable]
	public enum ForceGameplayCursor { None, KeepLocked, KeepUnlocked };

}
