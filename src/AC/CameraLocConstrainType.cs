namespace AC
{

	/** Determines how a Camera's position is recalculated when constrained to a 3D path */
	[System.Serializable]
	public enum CameraLocConstrainType { TargetX, TargetZ, TargetAcrossScreen, TargetIntoScreen, SideScrolling, TargetHeight };

}
