using System;
using UnityEngine;

namespace AC
{
	/** Specifies the different major stages the game engine can be in. */
	[System.Serializable]
	public enum GameState { Normal, Cutscene, DialogOptions, Paused };

}
