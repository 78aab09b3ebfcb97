/*
 * Short enums used as editor, list-source, animation-layer, axis, debug-window, profile-deletion
 * and movement choices; each member's value is its position, starting at 0.
 */
using System;
using UnityEngine;

namespace AC
{
	public enum ActionListEditorScrollWheel { PansWindow, ZoomsWindow };
	public enum ActionListSource { InScene, AssetFile };
	public enum ActionListType { PauseGameplay, RunInBackground};
	public enum AnimLayer { Base, UpperBody, LeftArm, RightArm, Neck, Head, Face, Mouth };
	/// <summary>
	/// W comes first, so W is 0 and X, Y, Z are 1 to 3.
	/// </summary>
	public enum Coord { W, X, Y, Z };
	public enum DebugWindowDisplays { Never, EditorOnly, EditorAndBuild };
	[System.Serializable]
	public enum DeleteProfileType
	{
		ActiveProfile,
		SetSlotIndex,
		SlotIndexFromVariable,
		SetProfileID,
	};
	[System.Serializable]
	public enum DirectMovementType { RelativeToCamera, TankControls };
	[System.Serializable]
	public enum DirectTouchScreen { DragBased, CustomInput };
}
