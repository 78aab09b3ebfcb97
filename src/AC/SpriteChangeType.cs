namespace AC
{
	
	/** What ActionSetSprite changes on the renderer */
	[System.Serializable]
	public enum SpriteChangeType { SetSprite, FlipSprite };
	
}
