using System;
using UnityEngine;

namespace AC
{
	/** Specifies the types of action that can occur in Animation components. */
	[System.Serializable]
	public enum AnimMethod { PlayCustom,
							 /// <summary>
							 /// BlendShape appears in both the Animation and Mecanim lists but has
							 /// a different number in each.
							 /// </summary>
							 StopCustom,
							 BlendShape };

	/** Specifies the types of action that can occur in Mecanim components. */
	[System.Serializable]
	public enum AnimMethodCharMecanim { ChangeParameterValue,
										/// <summary>
										/// SetStandard exists only in the character variant, so its
										/// numbers do not match AnimMethodMecanim.
										/// </summary>
										SetStandard,
		                                PlayCustom };

	/** Specifies the types of action that can occur in Mecanim components. */
	[System.Serializable]
	public enum AnimMethodMecanim { ChangeParameterValue,
									PlayCustom,
									BlendShape };

	/** Specifies how an Animation Clip should play. */
	[System.Serializable]
	public enum AnimPlayMode { PlayOnce, PlayOnceAndClamp, Loop };

	/// <summary>
	/// Specifies how an Animation Clip should play.
	/// </summary>
	[System.Serializable]
	public enum AnimPlayModeBase { PlayOnceAndClamp = 1, Loop }

	/** Specifies the types of 'standard' animation clip that can be played in Animation components. */
	[System.Serializable]
	public enum AnimStandard { Idle, Walk, Run, Talk };

}
