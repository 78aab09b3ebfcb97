namespace AC
{
	
	/** How arrow prompts can be used. */
	[System.Serializable]
	public enum ArrowPromptType { KeyOnly, ClickOnly, KeyAndClick };
	
}
