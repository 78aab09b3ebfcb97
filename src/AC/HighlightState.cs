using System;
using UnityEngine;

namespace AC
{
	/** Specifies the possible highlight states. */
	[System.Serializable]
	public enum HighlightState { None, Normal, Flash, Pulse, On };

}
