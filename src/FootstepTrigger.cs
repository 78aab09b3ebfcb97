/*
 * While enabled, handles AC's global OnRunTrigger event for triggers on this object or its
 * children, when the colliding object holds a FootstepSounds. A trigger of type 2 restores the
 * scene clips and reverb preset from FootstepSettings at once. Any other type applies this
 * component's groundType and reverbPreset after 0.15 seconds.
 */
using System.Collections;
using AC;
using UnityEngine;

public class FootstepTrigger : MonoBehaviour
{
	public GroundType groundType;
	public AudioReverbPreset reverbPreset;

	public void OnRunTrigger(AC.AC_Trigger _trigger, GameObject _collidingObject)
	{
		// Checks every AC_Trigger under this object, so one component can serve several trigger
		// volumes.
		AC.AC_Trigger[] triggers = base.gameObject.GetComponentsInChildren<AC.AC_Trigger>();
		foreach (AC.AC_Trigger trigger in triggers)
		{
			if (trigger == _trigger)
			{
				FootstepSounds footstepSounds = _collidingObject.GetComponentInChildren<FootstepSounds>();
				if (footstepSounds)
				{
					// An exit stops an enter still waiting, so it cannot apply after the exit.
					if (trigger.triggerType == 2)
						StopAllCoroutines();
					StartCoroutine(ApplyGroundSettings(footstepSounds, trigger.triggerType == 2));	
				}
			}
		}
	}
	
	void OnEnable()
	{
		AC.EventManager.OnRunTrigger += OnRunTrigger;
	}

	void OnDisable()
	{
		AC.EventManager.OnRunTrigger -= OnRunTrigger;
	}

	IEnumerator ApplyGroundSettings(FootstepSounds footstepSounds, bool _bIsExitTrigger)
	{
		if (!_bIsExitTrigger)
			yield return new WaitForSeconds(0.15f);

		footstepSounds.footstepSounds = Footsteps.GetSoundsForType(_bIsExitTrigger ? FootstepSettings.SceneGroundType : groundType);

		AudioReverbFilter reverbFilter = footstepSounds.gameObject.GetComponent<AudioReverbFilter>();
		if (reverbFilter)
			reverbFilter.reverbPreset = _bIsExitTrigger ? FootstepSettings.SceneReverbPreset : reverbPreset;
	}

}
