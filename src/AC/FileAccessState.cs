namespace AC
{
	
	/** Specifies when Actions that serialise data load and save to and from files. */
	[System.Serializable]
	public enum FileAccessState { Before, After, Fail };

}
