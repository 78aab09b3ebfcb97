using System;
using UnityEngine;

namespace AC
{
	/** Which Characters are evaded during movement */
	[System.Serializable]
	public enum CharacterEvasion
	{
		None,
		OnlyStationaryCharacters,
		AllCharacters
	};


	/** The number of avoidance nodes Characters have. Higher values increase processing, but can make character-based avoidance more lifelike */
	[System.Serializable]
	public enum CharacterEvasionPoints
	{
		Four,
		Eight,
		/// <summary>
		/// The members are stored by position, so Four is 0 and not the number four.
		/// </summary>
		Sixteen
	};


	/** The direction that a Character is facing.  */
	[System.Serializable]
	public enum CharDirection { Up,
		                        Down,
		                        Left,
		                        Right,
		                        UpLeft,
		                        DownLeft,
		                        UpRight,
		                        DownRight,
	};


	/** Head or body, used by Character and Paths as toggle options. */
	[System.Serializable]
	public enum CharFaceType { Body, Head };

	
	/** The Character's current move state. */
	[System.Serializable]
	public enum CharState { Idle,
		                    Custom,
		                    Move,
		                    /// <summary>
		                    /// Decelerate comes after Move, so inserting a member before it would
		                    /// change its stored number.
		                    /// </summary>
		                    Decelerate };
}
