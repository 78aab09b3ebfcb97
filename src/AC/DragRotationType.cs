namespace AC
{

	/** Determines the axis about which a Moveable object rotates when it is pulled. */
	[System.Serializable]
	public enum DragRotationType { None, Roll, Screw };

}
