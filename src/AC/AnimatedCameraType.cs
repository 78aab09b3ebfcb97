using System;
using UnityEngine;

namespace AC
{
	/** Specifies the types of animated camera. */
	[System.Serializable]
	public enum AnimatedCameraType { PlayWhenActive,
									 /// <summary>
									 /// The members are stored by position, so new camera types go
									 /// after this one.
									 /// </summary>
									 SyncWithTargetMovement };

}
