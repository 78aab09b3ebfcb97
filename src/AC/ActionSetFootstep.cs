/*
 * Sets the reverb preset on the character's first child AudioReverbFilter. It also replaces the
 * sounds on the first child FootstepSounds with those returned for groundType. Each component is
 * optional, and a character that does not resolve changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionSetFootstep : Action
	{
		public GroundType groundType;
		public AudioReverbPreset reverbPreset;

		public int constantID;
		public Char m_Char;
		public Char m_RuntimeChar;

		public ActionSetFootstep ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Sound;
			title = "Change footsteps";
			description = "Changes the footstep category for the character.";
		}

		public override float Run ()
		{
			if (m_RuntimeChar)
			{
				AudioReverbFilter reverbFilter = m_RuntimeChar.GetComponentInChildren<AudioReverbFilter>();
				if (reverbFilter)
				{
					reverbFilter.reverbPreset = reverbPreset;
				}
				
				FootstepSounds footstep = m_RuntimeChar.GetComponentInChildren<FootstepSounds>();
				if (footstep)
				{
					footstep.footstepSounds = Footsteps.GetSoundsForType (groundType);
				}
			}

			return 0f;
		}

		public override void AssignValues (List<ActionParameter> parameters)
		{
			// Resolves from m_Char by constantID; Run reads only m_RuntimeChar, so this must run
			// first.
			m_RuntimeChar = AssignFile <Char> (parameters, -1, constantID, m_Char);
		}

	}

}
