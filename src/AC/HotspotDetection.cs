namespace AC
{

	/** Specifies how Hotspot detection is performed. */
	[System.Serializable]
	public enum HotspotDetection { MouseOver, PlayerVicinity, CustomScript };

}
