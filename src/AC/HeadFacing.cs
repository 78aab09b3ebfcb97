using System;
using UnityEngine;

namespace AC
{
	/** How a Character looks at objects or targets. */
	[System.Serializable]
	public enum HeadFacing { None, Hotspot, Manual };

}
