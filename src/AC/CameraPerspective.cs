namespace AC
{
	
	/**
	 * Refers to the type of perspective the game is using.
	 * 'Two point five D', refers to a 2D game that features first person transitions, but otherwise uses 2D-based player movement.
	 */
	[System.Serializable]
	public enum CameraPerspective { TwoD, TwoPointFiveD, ThreeD };
	
}
