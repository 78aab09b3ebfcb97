namespace AC
{

	/** Determines the motion restrictions of a dragged Moveable object. */
	[System.Serializable]
	public enum DragMode { LockToTrack, RotateOnly, MoveAlongPlane };

}
