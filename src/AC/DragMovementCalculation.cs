namespace AC
{

	/** Determines how the movement of a Moveable object is calculated. */
	[System.Serializable]
	public enum DragMovementCalculation { DragVector, CursorPosition };

}
