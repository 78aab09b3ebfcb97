using System;
using UnityEngine;

namespace AC
{
	/** How head bobbing is performed in a FirstPersonCamera component. */
	[System.Serializable]
	public enum FirstPersonHeadBobMethod { BuiltIn, CustomAnimation, CustomScript };

	/** How first person touch-screen controls are defined. */
	[System.Serializable]
	public enum FirstPersonTouchScreen { TouchControlsTurningOnly, OneTouchToMoveAndTurn, OneTouchToTurnAndTwoTouchesToMove, CustomInput };

}
