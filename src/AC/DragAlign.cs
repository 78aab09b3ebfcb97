namespace AC
{

	/** Determines the way a Moveable object can be dragged in the view axis */
	[System.Serializable]
	public enum AlignDragMovement { AlignToCamera, AlignToPlane };

	/** Determines how a Moveable object's rotation is changed if Align() is used */
	[System.Serializable]
	public enum AlignType { YAxisOnly, CopyFullRotation };
	
	
	/** Determines how a Moveable object will be constrained to specific angles if DragVectorAngle() is used */
	[System.Serializable]
	public enum AngleSnapping { None, NinetyDegrees, FortyFiveDegrees };
	
}
