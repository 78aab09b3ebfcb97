/*
 * Plays a clip or sets a manual sprite on a SpriteAnim resolved at runtime, with optional waits
 * before and after. Run is called repeatedly; each call advances one stage and returns how long to
 * wait before the next. Reset sets the wait flags from waitBefore and waitAfter so that a zero
 * wait is skipped, and Skip jumps straight to the animation's end state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PowerTools;

namespace AC
{
	[System.Serializable]
	public class ActionPlayAnim : Action
	{

		public int constantID = 0;
		public int parameterID = -1;
		public int animParameterID = -1;
		public int parameterIDWaitBefore = -1;
		public int parameterIDWaitAfter = -1;

		public float animSpeed = 1;
		public float waitBefore;
		public float waitAfter;
		public bool bWait = true;
		/// <summary>
		/// These flags are true once a wait is done or is not needed.
		/// </summary>
		public bool bFirstWaitDone = false;
		public bool bSecondWaitDone = false;
		protected bool bPlaying = false;

		
		public Sprite manualSprite;
		public AnimationClip clip;
		
		public SpriteAnim spriteAnimator;
		public SpriteAnim runtimeAnimator;


		public ActionPlayAnim ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Hotspot;
			title = "Play Animation";
			description = "Plays Single Animation on Hotspot";
		}
		
		
		override public void AssignValues (List<ActionParameter> parameters)
		{
			runtimeAnimator = AssignFile <SpriteAnim> (parameters, parameterID, constantID, spriteAnimator);
			
			clip = (AnimationClip) AssignObject <AnimationClip> (parameters, animParameterID, clip);
			waitBefore = AssignFloat (parameters, parameterIDWaitBefore, waitBefore);
			waitAfter = AssignFloat (parameters, parameterIDWaitAfter, waitAfter);
		}
		
		
		override public void Reset (ActionList actionList)
		{
			bPlaying = false;
			// A waitBefore of 0 or less marks the first wait as done, so Run starts the animation
			// on its first call.
			bFirstWaitDone = waitBefore > 0 ? false : true;
			bSecondWaitDone = waitAfter > 0 ? false : true;

			if (runtimeAnimator != null)
			{
				// Speed returns to 1, undoing the animSpeed set by an earlier run.
				runtimeAnimator.SetSpeed (1f);
			}
			
			base.Reset (actionList);
		}
		
		
		override public float Run ()
		{
			// The first stage only returns waitBefore, for example 1.5 seconds, before anything
			// plays.
			if (!bFirstWaitDone)
			{
				bFirstWaitDone = true;
				isRunning = true;
				return waitBefore;
			}

			// A manual sprite replaces the clip; it is set on each call in this branch, after
			// which only waitAfter remains.
			if (manualSprite)
			{
				runtimeAnimator.SetManualSprite (manualSprite);
				
				if (!bSecondWaitDone)
				{
					isRunning = true;
					bSecondWaitDone = true;
					return waitAfter;
				}
				
				isRunning = false;
				return 0f;
			}
			
			// Play Custom Animation
			if (!bPlaying)
			{
				runtimeAnimator.Play (clip, 1);
				runtimeAnimator.SetSpeed (animSpeed);
				bPlaying = true;
				isRunning = true;
				
				// For a non-looping clip with bWait, this returns the clip length so the next call
				// comes after the clip ends; a looping clip, or bWait false, moves on to the
				// after-wait in the same call.
				if (!clip.isLooping && bWait)
				{
					return clip.length;
				}
			}
			
			if (!bSecondWaitDone)
			{
				isRunning = true;
				bSecondWaitDone = true;
				return waitAfter;
			}
			
			isRunning = false;
			// Trace with waitBefore 1, a 2-second clip and waitAfter 0.5: the calls return 1, 2,
			// 0.5, then 0, and Reset restores the flags and speed before the action ends.
			Reset (null);
			
			return 0f;
		}
		
		
		override public void Skip ()
		{
			// Without a resolved animator, Skip does nothing.
			if (!runtimeAnimator)
			{
				return;
			}
			if (manualSprite)
			{
				runtimeAnimator.SetManualSprite (manualSprite);
			}
			else
			{
				// Only an animator on an active object is played; with bWait on a non-looping
				// clip, the normalized time is set to 1 so the final frame shows.
				if (runtimeAnimator.gameObject.activeSelf && runtimeAnimator.gameObject.activeInHierarchy)
				{
					runtimeAnimator.Play (clip, 1);
					if (bWait && !clip.isLooping)
					{
						runtimeAnimator.SetNormalizedTime (1f);
					}
				}
			}
		}
		
		
		
	}
}
