/*
 * Plays one sprite animation clip on a character as a scripted action. It can flip the sprite,
 * hide the character's shadow while a non-looping clip plays, and turn the character to a
 * screen-relative direction afterwards. AssignValues must run first: it resolves the character,
 * then takes the SpriteAnim from that character's children and the clip from parameters. Run is
 * then called repeatedly, moving through the inherited bFirstWaitDone, bPlaying and
 * bSecondWaitDone flags and returning the wait before the next call. Skip jumps to the end state
 * in one call, and GetLookVector turns m_CharDir into a world direction taken from the main
 * camera.
 */
using UnityEngine;
using System.Collections.Generic;
using PowerTools;

namespace AC
{
	[System.Serializable]
	public class ActionPlayCharAnim : ActionPlayAnim
	{

		/// <summary>
		/// Screen-relative direction the character is turned to after a non-looping clip; it is
		/// used only when m_bFaceDir is set.
		/// </summary>
		public CharDirection m_CharDir;
		public bool m_bFaceDir;
		/// <summary>
		/// m_RunTimeChar is the character chosen in the editor, and m_ActualRuntimeChar is what
		/// AssignValues resolves from it, a parameter or constantID. Every other method reads only
		/// the resolved one.
		/// </summary>
		public Char m_RunTimeChar;
		/// <summary>
		/// Written to the first child SpriteRenderer's flipX on every Run call, and cleared again
		/// when a non-looping clip finishes or on Skip.
		/// </summary>
		public bool m_bFlipped;
		public Char m_ActualRuntimeChar;
		/// <summary>
		/// When set, child objects named Shadow are hidden while a non-looping clip plays and shown
		/// again when it ends.
		/// </summary>
		public bool m_bDisableShadow;

		public ActionPlayCharAnim () 
		{
			this.isDisplayed = true;
			this.category = ActionCategory.Character;
			title = "Play Animation";
			description = "Plays Single Animation on Character";
		}
		
		/// <summary>
		/// Front axis: in 3D it is the camera forward flattened onto the ground plane, top-down
		/// uses the negated camera forward, and other perspectives use the camera up. The right
		/// axis is the camera right with its y dropped.
		/// </summary>
		protected Vector3 GetLookVector(){
			Vector3 camForward = AC.KickStarter.CameraMain.transform.forward;
			Vector3 cameraUp = new Vector3(camForward.x, 0f, camForward.z).normalized;
			Vector3 frontDirection = cameraUp;

			if (SceneSettings.IsTopDown()) {
				frontDirection = -AC.KickStarter.CameraMain.transform.forward;
			} else if (SceneSettings.CameraPerspective != CameraPerspective.ThreeD) {
				frontDirection = AC.KickStarter.CameraMain.transform.up;
			}

			// calculate a "pseudo-up" for the true right (may not be 90 degrees due to 3D perspective)
			Vector3 cameraRight = new Vector3 (AC.KickStarter.CameraMain.transform.right.x, 0f, AC.KickStarter.CameraMain.transform.right.z);
			// Outside first person the right axis is offset by 0.01, along -z in 3D and against
			// frontDirection otherwise.
			if (!AC.KickStarter.settingsManager.IsInFirstPerson ()) {

				// help make cameraRight/Left determination as straight as possible based on camera perspective
				if (SceneSettings.CameraPerspective == CameraPerspective.ThreeD) {
					cameraRight -= new Vector3 (0f, 0f, 0.01f);
				} else {
					cameraRight -= frontDirection * 0.01f;
				}
			}
			// Stays zero if m_CharDir matches none of the eight cases.
			Vector3 newDirection = Vector3.zero;

			switch (m_CharDir) {
			case CharDirection.Down:
				newDirection = -frontDirection;
				break;
				
			case CharDirection.Left:
				newDirection = -cameraRight;
				break;

			case CharDirection.Right:
				newDirection = cameraRight;
				break;
				
			case CharDirection.Up:
				newDirection = frontDirection;
				break;

			// Diagonals add the two axes and normalize, so with front (0,0,1) and right (1,0,0)
			// DownLeft becomes about (-0.707,0,-0.707) here.
			case CharDirection.DownLeft:
				newDirection = (-frontDirection - cameraRight).normalized;
				break;
				
			case CharDirection.DownRight:
				newDirection = (-frontDirection + cameraRight).normalized;
				break;
				
			case CharDirection.UpLeft:
				newDirection = (frontDirection - cameraRight).normalized;
				break;
				
			case CharDirection.UpRight:
				newDirection = (frontDirection + cameraRight).normalized;
				break;
			}

			Vector2 newDirection2D = new Vector2 (newDirection.x, newDirection.y);
			newDirection = new Vector3(newDirection2D.x, 0f, newDirection2D.y).normalized;

			return newDirection;
		}

		/// <summary>
		/// Toggles every child SpriteRenderer whose object is named Shadow, ignoring case; other
		/// renderers are left alone.
		/// </summary>
		private void SetShadowVisibility (bool show)
		{
			foreach (SpriteRenderer renderer in m_ActualRuntimeChar.GetComponentsInChildren<SpriteRenderer> ())
			{
				if (renderer.gameObject.name.Equals ("Shadow", System.StringComparison.OrdinalIgnoreCase))
				{
					renderer.enabled = show;
				}
			}
		}

		/// <summary>
		/// The first call returns waitBefore, the next starts the clip, and a later one finishes it
		/// and returns waitAfter. The call after that resets the flags and returns 0.
		/// </summary>
		public override float Run ()
		{
			// Re-applied on every call, so flipX stays at m_bFlipped until the finishing step
			// below clears it.
			SpriteRenderer charRenderer = m_ActualRuntimeChar.GetComponentInChildren<SpriteRenderer> ();
			if (charRenderer)
			{
				charRenderer.flipX = m_bFlipped;
			}

			// Without an animator nothing plays and isRunning is never set, so the action ends at
			// once.
			if (spriteAnimator == null)
			{
				return 0f;
			}
			
			// A manual sprite replaces clip playback entirely and ends the action in this call.
			if (manualSprite)
			{
				spriteAnimator.SetManualSprite (manualSprite);
				return 0f;
			}

			// First call only returns the pre-delay; with waitBefore 0.5 the next call comes half
			// a second later.
			if (!bFirstWaitDone) {
				bFirstWaitDone = true;
				isRunning = true;
				return waitBefore;
			}

			// Starts the clip at animSpeed. With bWait and a non-looping clip it returns
			// clip.length, so the finishing step runs once the clip has played. Otherwise this
			// same call falls through to the finishing step.
			if (!bPlaying)
			{
				m_ActualRuntimeChar.charState = CharState.Custom;
				spriteAnimator.Play (clip);
				spriteAnimator.SetSpeed (animSpeed);
				bPlaying = true;
				isRunning = true;
				if (!clip.isLooping)
				{
					// disable shadow if flag is enabled
					if (m_bDisableShadow)
                    {
						SetShadowVisibility (false);
                    }

					if (bWait)
					{
						return clip.length;
					}
				}

			}

			// Finishing step for non-looping clips: face the requested direction and return to
			// Idle, show the shadow again and clear the flip. Looping clips are left playing.
			isRunning = false;
			if (!clip.isLooping) {
				// set direction if flag is enabled
				if (m_bFaceDir)
                {
					// The direction is set before the animator is deactivated and the state
					// switched to Idle, and _Update is called directly instead of waiting for the
					// next update.
					m_ActualRuntimeChar.SetLookDirection(GetLookVector(), true);
					spriteAnimator.Deactivate ();
					m_ActualRuntimeChar.charState = CharState.Idle;
					m_ActualRuntimeChar._Update ();
				}

				// enable shadow if flag is enabled
				if (m_bDisableShadow)
					SetShadowVisibility (true);

				if (charRenderer)
				{
					charRenderer.flipX = false;
				}
			}

			// waitAfter is returned once; the following call clears the inherited flags through
			// Reset(null) so the action can run again.
			if (!bSecondWaitDone)
			{
				isRunning = true;
				bSecondWaitDone = true;
				return waitAfter;
			}

			isRunning = false;
			Reset (null);
			return 0f;
		}


		/// <summary>
		/// Reaches the end state in one call. It clears the flip, and for a waited non-looping clip
		/// it starts the clip, sets normalized time 1 and applies the facing as Run does.
		/// </summary>
		public override void Skip ()
		{
			SpriteRenderer charRenderer = m_ActualRuntimeChar.GetComponentInChildren<SpriteRenderer> ();
			if (charRenderer)
			{
				charRenderer.flipX = false;
			}

			if (spriteAnimator == null)
			{
				return;
			}

			if (manualSprite)
			{
				spriteAnimator.SetManualSprite (manualSprite);
				return;
			}

			m_ActualRuntimeChar.charState = CharState.Custom;
			spriteAnimator.Play (clip);
			if (!clip.isLooping && bWait)
			{			
				spriteAnimator.SetNormalizedTime(1f);

				// deal with setting dir
				if (m_bFaceDir)
                {
					if (m_bFaceDir)
                    {
						m_ActualRuntimeChar.SetLookDirection(GetLookVector(), true);
                    }

					spriteAnimator.Deactivate ();
					m_ActualRuntimeChar.charState = CharState.Idle;
					m_ActualRuntimeChar._Update ();
				}
			}
		}


		public override void AssignValues (List<ActionParameter> parameters)
		{
			m_ActualRuntimeChar = AssignFile <Char> (parameters, parameterID, constantID, m_RunTimeChar);

			// The animator is looked up on the resolved character, so this must follow the
			// character assignment.
			spriteAnimator = m_ActualRuntimeChar.GetComponentInChildren<SpriteAnim>();
			clip = (AnimationClip) AssignObject <AnimationClip> (parameters, animParameterID, clip);
		}
	}

}
