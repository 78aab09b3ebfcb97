/*
 * Ends a looping character animation in one frame. It stops the sprite animator, sets the
 * character idle facing its chosen direction (Down unless m_bFaceDir is set), refreshes the
 * character and unflips its child sprite. Skip does the same.
 */
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public class ActionStopCharAnim : ActionPlayCharAnim
	{
		public ActionStopCharAnim()
		{
			this.isDisplayed = true;
			category = ActionCategory.Character;
			title = "Stop Animation";
			description = "Stops a Single Animation that is looping";

		}

		public override float Run()
		{

			spriteAnimator.Deactivate();

			if (!m_bFaceDir)
			{
				m_CharDir = CharDirection.Down;
			}

			m_ActualRuntimeChar.SetLookDirection(GetLookVector(), true);
			m_ActualRuntimeChar.charState = CharState.Idle;
			m_ActualRuntimeChar._Update();
			SpriteRenderer chRenderer = this.m_ActualRuntimeChar.GetComponentInChildren<SpriteRenderer>();
			if (chRenderer)
				chRenderer.flipX = false;
			return 0;
		}

		public override void Skip()
		{
			Run();
		}

	}

}
