using System;
using UnityEngine;

namespace AC
{
	/** Specifies the highlight states in which an ActionHotspot can be changed. */
	[System.Serializable]
	public enum HighlightType { Enable, Disable, PulseOnce, PulseContinually };

}
