namespace AC
{

	/**
	 * Defines how a 2D frame will be flipped (if at all).
	 */
	[System.Serializable]
	public enum AC_2DFrameFlipping
	{
		/** Don't flip at all */
		None,
		/** Mirror a right-facing frame to create left-facing frames */
		LeftMirrorsRight,
		/** Mirror a left-facing frame to create right-facing frames */
		RightMirrorsLeft
	}
	
	
	/** The possible actions for UI Buttons */
	[System.Serializable] 
	public enum AC_ButtonClickType { TurnOffMenu,                // Turns a Menu off
		                             /// <summary>
		                             /// Crossfade stays within the element's own states, whereas
		                             /// CrossfadeAll reaches any other state.
		                             /// </summary>
		                             Crossfade,                  // Allows the player to crossfade to another state that the Element belongs to
		                             CrossfadeAll,               // Allows the player to crossfade to another state
		                             OffsetElementSlot,          // Allows the player to show the previous/next slot of any MenuInput or MenuInventoryBox
		                             RunActionList,              // Runs an ActionList
		                             CustomScript,               // Calls a custom script
		                             OffsetJournal,              // Allows the player to show the previous/next page on any MenuJournal
		                             SimulateInput               // Simulates an input button
	                               };
	
	/** What can be cycled through in a MenuCycle */
	[System.Serializable]
	public enum AC_CycleType { Language,
		                       CustomScript,
							   Variable
	}

	/** Any of the four cardinal directions */
	[System.Serializable]
	public enum AC_Direction { None, Up, Down, Left, Right };

	/** What can be displayed in Visibility > Graphics when the cursor either moves into a hotspot or off them again */
	[System.Serializable]
	public enum AC_DisplayType { IconOnly, TextOnly, IconAndText };

	/** What a Graphic represents (in a MenuGraphic) */
	[System.Serializable]
	public enum AC_GraphicType { Normal,
		                         DialoguePortrait,
		                         DocumentTexture };
	
	/** What types of input can be accepted when using a MenuInput element */
	[System.Serializable]
	public enum AC_InputType
	{
		AlphaNumeric,
		/// <summary>
		/// The name is used as spelled, because renaming a serialized member breaks references by
		/// name.
		/// </summary>
		NumbericOnly,
		AllowSpecialCharacters
	}
	
	/** Custom methods for assigning a hotspot's interaction */
	[System.Serializable]
	public enum AC_InteractionMethod
	{
		ContextSensitive,
		ChooseInteractionThenHotspot,
		ChooseHotspotThenInteraction,
		CustomScript,
	};
	
	/** The possible types of inventory MenuInventoryBox displays. */
	[System.Serializable]
	public enum AC_InventoryBoxType { Default,
		                              HotspotBased,
		                              CustomScript,
		                              DisplaySelected,
		                              DisplayLastSelected,
									  Container,
									  CollectedDocuments
	};
	
	/** What a MenuLabel displays (in a Menu) */
	[System.Serializable]
	public enum AC_LabelType { Normal,
		                       Hotspot,
		                       DialogueLine,
		                       DialogueSpeaker,
		                       GlobalVariable,
							   ActiveSaveProfile,
							   InventoryProperty,
							   DocumentTitle,
							   ComponentVariable
	};

	/** The available "high-level" navigation methods. */
	[System.Serializable]
	public enum AC_NavigationMethod
	{
		/** Unity's NavMesh system */
		UnityNavigation,
		/** Uses Unity's MeshCollider */
		meshCollider,
		/** Uses a PolygonCollider */
		PolygonCollider,
		/** A custom method for moving to a position */
		Custom
	}
	
	/** A simple On/Off toggle */
	[System.Serializable]
	public enum AC_OnOff { On, Off };

	/** Determines the order in which a Character will move to NodeMarkers defined in a path. */
	[System.Serializable]
	public enum AC_PathType
	{
		Loop,
		PingPong,
		ForwardOnly,
		/// <summary>
		/// The members are stored by position, so IsRandom keeps its value of 3 only while the
		/// order holds.
		/// </summary>
		IsRandom,
		ReverseOnly
	}
	
	/** Determines where in the game window an element is positioned */
	[System.Serializable]
	public enum AC_PositionType
	{
		Centred,
		Aligned,
		Manual,
		FollowCursor,
		AppearAtCursorAndFreeze,
		OnHotspot,
		AboveSpeakingCharacter,
		AbovePlayer
	};
	
	/** When positioning an element, this determines how its position is defined: aligned, by specified pixel offsets, or as pixel offsets relative to the size of the Menu */
	[System.Serializable]
	public enum AC_PositionType2
	{
		Aligned,
		AbsolutePixels,
		RelativeToMenuSize
	};

	/** The type of MenuSavesList, determining the method of saving or loading */
	[System.Serializable]
	public enum AC_SaveListType { Save,
								  Load,
								  Import
	};

	/** Defines a direction to shift for MenuInventoryboxes */
	[System.Serializable]
	public enum AC_ShiftInventory { ShiftPrevious,
		                            ShiftNext };
	
	/** Determines how an element's size is defined: automatically (representing the the size of its tet content), by manual PositionRect co-ordinates, or by specified pixel dimensions  */
	[System.Serializable]
	public enum AC_SizeType { Automatic, // Base off text
		                      /// <summary>
		                      /// Manual relies on PositionRect, while AbsolutePixels ignores the
		                      /// text size altogether.
		                      /// </summary>
		                      Manual, // PositionRect specifies how it moves when resized
							  AbsolutePixels // Totally customisable dimensions
	};

	/** The type of slider a MenuSlider element is */
	[System.Serializable]
	public enum AC_SliderType
	{
		Speech,
		Music,
		SFX,
		CustomScript,
		FloatVariable,
		/// <summary>
		/// Master was added after CustomScript and FloatVariable, so inserting it earlier would
		/// change stored values.
		/// </summary>
		Master
	};
	
	/** The source of text to display in a MenuLabel */
	[System.Serializable]
	public enum AC_TextType
	{
		Speech,
		Hotspot,
		DialogueOption,
		InventoryItem,
		CursorIcon,
		MenuElement,
		HotspotPrefix,
		JournalEntry,
		InventoryItemProperty,
		Variable,
		Character,
		Document,
		/// <summary>
		/// Custom is last, so it has the largest stored value among these text sources.
		/// </summary>
		Custom
	};
	
	/** What time is displayed in a MenuTimer element */
	[System.Serializable]
	public enum AC_TimerType
	{
		Conversation,
		QuickTimeEventProgress,
		QuickTimeEventRemaining,
		/// <summary>
		/// Both QuickTimeEvent members read the same event and differ only in showing progress or
		/// time remaining.
		/// </summary>
		LoadingProgress
	};
	
	/** What is toggled in a MenuToggle element */
	[System.Serializable]
	public enum AC_ToggleType
	{
		Subtitles,
		CustomScript,
		Variable
	};

}
