using System;
using UnityEngine;

namespace AC
{
	/** Specifies when the cursor is displayed. */
	[System.Serializable]
	public enum CursorDisplay { Always, OnlyWhenPaused, Never };

	/** Specifies how the Cursor is displayed ingame. */
	[System.Serializable]
	public enum CursorRendering { Software, Hardware };
}
