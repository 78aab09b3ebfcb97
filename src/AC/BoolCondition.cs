namespace AC
{

	/** An equal-to or not-equal-to comparison. */
	[System.Serializable]
	public enum BoolCondition { EqualTo, NotEqualTo };

}
