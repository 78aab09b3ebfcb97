/*
 * Lists when an element appears: 15 conditions numbered 0 (Manual) to 14 (OnViewDocument) by
 * position.
 */
using System;
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public enum AppearType
	{
		Manual,
		MouseOver,
		DuringConversation,
		OnInputKey,
		OnInteraction,
		OnHotspot,
		WhenSpeechPlays,
		DuringGameplay,
		OnContainer,
		WhileLoading,
		DuringCutscene,
		WhileInventorySelected,
		ExceptWhenPaused,
		DuringGameplayAndConversations,
		OnViewDocument
	};

}
