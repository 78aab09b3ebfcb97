using System;
using UnityEngine;

namespace AC
{
	/** Specifies what type of icon a Hotspot uses: (texture-based or using icons frames in a UI Elements's MenuGraphic). */
	[System.Serializable]
	public enum HotspotIcon { Texture, UseIcon };


	/** Specifies when a Hotspot's icon can be displayed. */
	[System.Serializable]
	public enum HotspotIconDisplay
	{
		/// <summary>
		/// ViaScriptOnly is last, so display modes added before it shift its stored value.
		/// </summary>
		Never,
		Always,
		OnlyWhenHighlighting,
		OnlyWhenFlashing,
		ViaScriptOnly
	};

}
