using System;
using UnityEngine;

namespace AC
{
	/** Specifies the orientation of an OverlayCamera. */
	[System.Serializable]
	public enum CameraSplitOrientation { Horizontal, Vertical, Overlay };

}
