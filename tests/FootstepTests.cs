/*
 * Checks that footstep clips and reverb follow the ground type under three sources:
 * FootstepSettings' scene default, a FootstepTrigger area, and ActionSetFootstep run from an
 * action list. The player is built inactive with a FootstepSounds child, a reverb filter, a Model
 * with AnimEvents and TelvoraChar, then activated so all of them start together. Clip reads the
 * name of the first loaded clip. A second test checks the volume of a scaled sound on a mirrored
 * character.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using Xunit;

public class FootstepTests
{
	static string Clip(FootstepSounds feet)
	{
		// Returns an empty string when no clips are loaded, so an assertion fails on the value
		// rather than on an index error.
		return feet.footstepSounds.Length > 0 ? feet.footstepSounds[0].name : "";
	}

	[Fact]
	public void GroundDecidesTheFootstepSounds()
	{
		TestGame.Start();
		GameObject settingsOb = new GameObject("FootstepSettings");
		// The settings object stays inactive until its defaults are set, so they are in place when
		// it starts.
		settingsOb.SetActive(false);
		FootstepSettings settings = settingsOb.AddComponent<FootstepSettings>();
		settings.DefaultGroundType = GroundType.Grass;
		settings.DefaultReverbPreset = AudioReverbPreset.Forest;
		settingsOb.SetActive(true);

		FootstepTrigger bridge = new GameObject("Bridge").AddComponent<FootstepTrigger>();
		bridge.groundType = GroundType.Wood;
		bridge.reverbPreset = AudioReverbPreset.Room;
		bridge.transform.position = new Vector3(5, 0, 0);
		bridge.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
		bridge.gameObject.AddComponent<AC_Trigger>();
		bridge.gameObject.AddComponent<AC_Trigger>().triggerType = 2;

		GameObject playerOb = new GameObject("Player");
		playerOb.SetActive(false);
		Player player = playerOb.AddComponent<Player>();
		GameObject feetOb = new GameObject("Feet");
		feetOb.transform.SetParent(playerOb.transform);
		FootstepSounds feet = feetOb.AddComponent<FootstepSounds>();
		feet.soundToPlayFrom = feetOb.AddComponent<Sound>();
		AudioReverbFilter reverb = feetOb.AddComponent<AudioReverbFilter>();
		new GameObject("Model").AddComponent<AnimEvents>().transform.SetParent(playerOb.transform);
		playerOb.AddComponent<TelvoraChar>();
		playerOb.SetActive(true);
		// Two frames let the default Grass clips and Forest reverb apply.
		TestGame.Frames(2);
		Assert.Equal("aOutdoorGrass0", Clip(feet));
		Assert.Equal(AudioReverbPreset.Forest, reverb.reverbPreset);

		// On the bridge the sounds change after a moment; leaving it restores the scene's.
		player.transform.position = new Vector3(5, 0, 0);
		// Three frames on the bridge are not enough to switch, but ten more bring in the Wood
		// clips and Room reverb. Stepping off restores the defaults within one frame.
		TestGame.Frames(3);
		Assert.Equal("aOutdoorGrass0", Clip(feet));
		TestGame.Frames(10);
		Assert.Equal("aOutdoorWood0", Clip(feet));
		Assert.Equal(AudioReverbPreset.Room, reverb.reverbPreset);
		player.transform.position = Vector3.zero;
		TestGame.Frames(1);
		Assert.Equal("aOutdoorGrass0", Clip(feet));
		Assert.Equal(AudioReverbPreset.Forest, reverb.reverbPreset);

		ActionSetFootstep set = ScriptableObject.CreateInstance<ActionSetFootstep>();
		set.m_Char = player;
		set.groundType = GroundType.Gravel;
		set.reverbPreset = AudioReverbPreset.Cave;
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		list.actions = new List<AC.Action> { set };
		// The action sets Gravel and Cave straight on the character, with no trigger area
		// involved.
		list.Interact();
		TestGame.Frames(1);
		Assert.Equal("aOutdoorGravel0", Clip(feet));
		Assert.Equal(AudioReverbPreset.Cave, reverb.reverbPreset);

		// The walk animation's event plays one of them.
		playerOb.transform.Find("Model").gameObject.SendMessage("Footstep");
		// The clip played from the Model's Footstep message must belong to the Gravel set now in
		// use.
		Assert.StartsWith("aOutdoorGravel", feet.soundToPlayFrom.audioSource.clip.name);
	}

	[Fact]
	public void ScaledSoundsFollowTheSizeOfAFlippedCharacter()
	{
		TestGame.Start();
		GameObject kathy = new GameObject("Kathy");
		// The negative x scale mirrors the character. The expected volume of 0.5 equals the
		// scale's size, so the sign makes no difference.
		kathy.transform.localScale = new Vector3(-0.5f, 0.5f, 1f);
		Sound sound = TestGame.Child(kathy, "Sound").AddComponent<Sound>();
		TestGame.Child(kathy, "Model").AddComponent<AnimEvents>().SendMessage("PlaySoundScaled", new AudioClip { name = "aStep" });
		Assert.Equal(0.5f, sound.audioSource.volume);
	}
}
