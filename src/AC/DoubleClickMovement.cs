using System;
using UnityEngine;

namespace AC
{
	/** What effect double-clicking has on Character movement. */
	[System.Serializable]
	public enum DoubleClickMovement { MakesPlayerRun, RequiredToWalk, Disabled };

	/** What effect double-clicking has on Hotspot interactions. */
	[System.Serializable]
	public enum DoubleClickingHotspot { MakesPlayerRun, TriggersInteractionInstantly, DoesNothing };

}
