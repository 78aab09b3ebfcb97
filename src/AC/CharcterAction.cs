namespace AC
{

	/** Where an object's visibility is checked */
	[System.Serializable]
	public enum CheckVisState { InScene, InCamera };

	/** How to find a scene (by name or number) */
	[System.Serializable]
	public enum ChooseSceneBy { Number, Name };

	/** Determines the method by which a Conversation stops. */
	[System.Serializable]
	public enum ConversationAction
	{
		ReturnToConversation,
		Stop,
		/// <summary>
		/// RunOtherConversation needs a target conversation, unlike the other two choices.
		/// </summary>
		RunOtherConversation
	};

	/** What is displayed when a ConversationOption is shown. */
	[System.Serializable]
	public enum ConversationDisplayType { TextOnly, IconOnly, IconAndText };

	/** Used to determine the type of assets that a MenuCraftOutput element outputs from a recipe. */
	[System.Serializable]
	public enum CraftingElementType { Ingredients, Output };

}
