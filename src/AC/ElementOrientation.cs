namespace AC
{
	
	/** Whether elements in a Menu are arranged horizontally or vertically. */
	[System.Serializable]
	public enum ElementOrientation { Horizontal, Vertical, Grid };
	
}
