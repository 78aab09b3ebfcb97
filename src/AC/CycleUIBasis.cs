namespace AC
{

	/** What type of UI element is created in a GUICycle. */
	[System.Serializable]
	public enum CycleUIBasis { Button, Dropdown };

}
