namespace AC
{

	/** Specifies fading methods (such as in or out). */
	[System.Serializable]
	public enum FadeType { fadeIn, fadeOut };

}
