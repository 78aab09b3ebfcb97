// Plain stand-in for the Adventure Creator toolkit: the stock Actions and lists src names (sound, speech, run list, dialogue option).
using UnityEngine;

namespace AC
{
	public class ActionSound : Action
	{
		public Sound runtimeSound;
		public SoundAction soundAction = SoundAction.Play;
		public AudioClip audioClip;
		public bool loop;
		public float fadeTime;
		public bool ignoreIfPlaying;
		public bool affectChildren;
	}

	public class ActionSpeech : Action
	{
		public Char speaker;

		// Ends the speaker's current line.
		public override void Skip()
		{
			foreach (Speech speech in KickStarter.dialog.speechList.ToArray())
			{
				if (speech.speaker == speaker)
				{
					speech.EndSpeech();
					KickStarter.dialog.speechList.Remove(speech);
				}
			}
		}
	}

	public class ActionRunActionList : Action
	{
		public ActionList actionList;
		public ActionListAsset invActionList;

		// Runs actionList, or else invActionList as an asset.
		public override float Run()
		{
			if (actionList != null)
			{
				actionList.Interact();
			}
			else if (invActionList != null)
			{
				invActionList.Interact();
			}
			return 0f;
		}
	}

	public class DialogueOption : ActionList { }
}
