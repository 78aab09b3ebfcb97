namespace AC
{

	/**
	 * What game element is moved or placed when using the DragAndDrop action.
	 */
	[System.Serializable]
	public enum DragElementType
	{
		/** The entire Menu will be moved or placed in a new position */
		EntireMenu,
		/** A single element (Unity UI only) will be moved or placed */
		SingleElement
	};

}
