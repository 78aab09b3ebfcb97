namespace AC
{
	
	/** Determine how a Camera's rotation is recalculated when constrained to a 3D path */
	[System.Serializable]
	public enum CameraRotConstrainType { TargetX, TargetZ, TargetAcrossScreen, TargetIntoScreen, LookAtTarget };

}
