/*
 * Waits until an object's child SpriteRenderer shows one of the listed sprites. Run is called each
 * frame and returns defaultPauseTime until a check passes; with an empty lSprites it keeps
 * returning defaultPauseTime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace AC
{

	[System.Serializable]
	public class ActionWaitUntilAtSprite : Action
	{
        public GameObject renderObj;
		protected GameObject runtimeObj;
		public int constantID = -1;


		public List<Sprite> lSprites = new List<Sprite>();
        public bool WaitIfNoAnimIsRunning = false;


		public ActionWaitUntilAtSprite()
		{
			this.isDisplayed = true;
			category = ActionCategory.Object;
			title = "Wait for sprite";
			description = "Waits until the sprite renderer is displaying a particular sprite.";
		}


		public override void AssignValues(List<ActionParameter> parameters)
		{

			runtimeObj = AssignFile(parameters, -1, constantID, renderObj);

		}





		public override float Run()
		{
						isRunning = true;


						SpriteRenderer sprR = runtimeObj.GetComponentInChildren<SpriteRenderer> ();
						Animator animator = runtimeObj.GetComponentInChildren<Animator> ();


						var spriteAnim = runtimeObj.GetComponentInChildren<PowerTools.SpriteAnim> ();
						AnimationClip clip = spriteAnim ? spriteAnim.GetCurrentAnimation () : null;
						// An entry ends the wait if the renderer has no sprite or shows that
						// sprite. It also ends the wait if Animator layer 0 has reached
						// normalizedTime 1, the current SpriteAnim clip is not looping, and
						// WaitIfNoAnimIsRunning is off.
						foreach (var sp in lSprites) {
							if(sprR.sprite != null &&sprR.sprite != sp){
								if(!(animator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1)
									|| (clip && clip.isLooping)
									|| WaitIfNoAnimIsRunning){
									continue;
								}

							}
							
							isRunning = false;
							return 0;
						}
						return defaultPauseTime;
					
		}


	}

}
