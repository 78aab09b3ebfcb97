/*
 * Waits like the single-output sprite wait, and also records which list entry ended it. Run checks
 * lSprites in order each frame and returns defaultPauseTime until an entry passes. It then stores
 * that entry's index in iFoundSprite, and End hands that index to ProcessResult to choose the
 * following action. iFoundSprite keeps its last value between runs and is 0 before any match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using PowerTools;

namespace AC
{

	[System.Serializable]
	public class ActionWaitUntilAtSpriteMultiple : ActionCheckMultiple
	{
        public GameObject renderObj;
        protected GameObject runtimeObj;
        public int constantID = -1;


        public bool bMultipleOutputs = false;
        private int iFoundSprite;
        public bool WaitIfNoAnimIsRunning = false;
        public List<Sprite> lSprites = new List<Sprite>();

        public ActionWaitUntilAtSpriteMultiple()
        {
            this.isDisplayed = true;
            category = ActionCategory.Object;
            title = "Wait for sprite (Multiple)";
            description = "Waits until the sprite renderer is displaying a particular sprite.";

            // Only one socket is set here, whatever the length of lSprites.
            this.numSockets = 1;
        }


		public override void AssignValues(List<ActionParameter> parameters)
		{

			runtimeObj = AssignFile(parameters, -1, constantID, renderObj);

		}



        public override float Run()
        {
            isRunning = true;


            SpriteRenderer sprR = runtimeObj.GetComponentInChildren<SpriteRenderer>();
            Animator animator = runtimeObj.GetComponentInChildren<Animator>();

            var spriteAnim = runtimeObj.GetComponentInChildren<PowerTools.SpriteAnim>();
            AnimationClip clip = spriteAnim ? spriteAnim.GetCurrentAnimation() : null;
            // Example with lSprites = [A, B, C] while the renderer shows B and a looping clip
            // plays: A differs, so it is skipped; B matches, so iFoundSprite = 1. If instead a
            // non-looping animation had finished and WaitIfNoAnimIsRunning is off, entry 0 passes
            // first and 0 is recorded.
            for (int i = 0; i < lSprites.Count; i++)
            {
                Sprite sp = lSprites[i];
                if (sprR.sprite != null && sprR.sprite != sp)
                {
                    if (!(animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                        || (clip && clip.isLooping)
                        || WaitIfNoAnimIsRunning)
                    {
                        continue;
                    }

                }

                isRunning = false;
                iFoundSprite = i;
                return 0;
            }
            return defaultPauseTime;
        }



		public override ActionEnd End(List<Action> actions)
		{
			return ProcessResult(iFoundSprite, actions);
		}

	}

}
