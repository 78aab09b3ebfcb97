namespace AC
{

	/** Specifies a choice between a left and right "hand" */
	[System.Serializable]
	public enum Hand { Left, Right };

}
