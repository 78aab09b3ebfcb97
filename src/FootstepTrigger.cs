using System.Collections;
using AC;
using UnityEngine;

/// <summary>
/// Switches a character's footstep clips and reverb when an AC trigger under this object fires; an
/// exit trigger restores the scene defaults.
/// </summary>
public class FootstepTrigger : MonoBehaviour
{
	public GroundType groundType;
	public AudioReverbPreset reverbPreset;

	public void OnRunTrigger(AC.AC_Trigger _trigger, GameObject _collidingObject)
	{
		// Every AC trigger event reaches every FootstepTrigger, so only triggers under this object
		// may act.
		AC.AC_Trigger[] components = base.gameObject.GetComponentsInChildren<AC.AC_Trigger>();
		foreach (AC.AC_Trigger comp in components)
		{
			if (comp == _trigger)
			{
				FootstepSounds sound_component = _collidingObject.GetComponentInChildren<FootstepSounds>();
				if ((bool)sound_component)
				{
					// An exit stops an enter still waiting, so it cannot apply after the exit.
					if (comp.triggerType == 2)
						StopAllCoroutines();
					// Trigger type 2 is treated as the exit trigger.
					StartCoroutine(ApplyGroundSettings(sound_component, comp.triggerType == 2));	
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
		// Entering waits 0.15 s before switching, while exiting applies the scene defaults at
		// once.
		if (!_bIsExitTrigger)
			yield return new WaitForSeconds(0.15f);

		footstepSounds.footstepSounds = Footsteps.GetSoundsForType(_bIsExitTrigger ? FootstepSettings.SceneGroundType : groundType);

		AudioReverbFilter reverb_component = footstepSounds.gameObject.GetComponent<AudioReverbFilter>();
		if ((bool)reverb_component)
			reverb_component.reverbPreset = _bIsExitTrigger ? FootstepSettings.SceneReverbPreset : reverbPreset;
	}

}
