// Plain stand-in for the Adventure Creator toolkit: Dialog, Speech, SpeechLine, SpeechLog, Conversation.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	public class SpeechLine
	{
		public int lineID;
		public string text = "";
		public string owner = "";
		public List<string> translationText = new List<string>();
	}

	public struct SpeechLog
	{
		public int lineID;
		public string fullText;
		public string speakerName;
	}

	// A line being spoken; it lasts a time by its length (or until skipped when speech displays forever).
	public class Speech
	{
		public Char speaker;
		public string text;
		public int lineID;
		public bool isBackground;
		public bool isAlive = true;
		public bool continueFromSpeech;
		public float timeLeft;

		public CursorIconBase GetActivePortrait()
		{
			return speaker != null ? speaker.GetPortrait() : null;
		}

		public void EndSpeech()
		{
			if (!isAlive)
			{
				return;
			}
			isAlive = false;
			if (speaker != null)
			{
				speaker.isTalking = false;
			}
			EventManager.Call_OnStopSpeech(speaker);
		}
	}

	public class Dialog : MonoBehaviour
	{
		public readonly List<Speech> speechList = new List<Speech>();

		// The line goes through its speaker's TelvoraChar first; a leading "[expression:Label]" sets the speaker's expression and is not shown, else the expression is cleared.
		public Speech StartDialog(Char _speaker, string _text, bool isBackground = false, int lineID = -1, bool noAnimation = false, bool preventSkipping = false)
		{
			TelvoraChar telvoraChar = _speaker != null ? _speaker.GetComponent<TelvoraChar>() : null;
			if (telvoraChar != null)
			{
				_text = telvoraChar.ProcessSpeech(_text);
			}
			if (_speaker != null)
			{
				if (_text.StartsWith("[expression:"))
				{
					int end = _text.IndexOf("]");
					_speaker.SetExpression(_speaker.GetExpressionID(_text.Substring(12, end - 12)));
					_text = _text.Substring(end + 1);
				}
				else
				{
					_speaker.ClearExpression();
				}
			}
			Speech speech = new Speech
			{
				speaker = _speaker,
				text = _text,
				lineID = lineID,
				isBackground = isBackground,
				timeLeft = Mathf.Max(1.5f, _text.Length * 0.06f)
			};
			if (_speaker != null)
			{
				_speaker.isTalking = true;
			}
			speechList.Add(speech);
			EventManager.Call_OnStartSpeech(speech, _speaker, _text, lineID);
			return speech;
		}

		/// <summary>
		/// This stub ends every speech and ignores all arguments, while Adventure Creator applies
		/// the character and menu limits and stopCharacter.
		/// </summary>
		public void KillDialog(bool stopCharacter, bool forceMenusOff, SpeechMenuLimit speechMenuLimit = SpeechMenuLimit.All, SpeechMenuType speechMenuType = SpeechMenuType.All, string limitToCharacters = "")
		{
			foreach (Speech speech in speechList.ToArray())
			{
				speech.EndSpeech();
			}
			speechList.Clear();
		}

		void Update()
		{
			bool skip = KickStarter.playerInput.InputGetButtonDown("SkipSpeech") || KickStarter.playerInput.GetMouseState() == MouseState.SingleClick;
			foreach (Speech speech in speechList.ToArray())
			{
				bool skippable = !speech.isBackground || KickStarter.speechManager.allowGameplaySpeechSkipping;
				if (!KickStarter.speechManager.displayForever || speech.isBackground)
				{
					speech.timeLeft -= Time.deltaTime;
				}
				if (speech.timeLeft <= 0f || (skip && skippable))
				{
					speech.EndSpeech();
					speechList.Remove(speech);
				}
			}
		}
	}

	public class ButtonDialog
	{
		public int ID;
		public string label = "";
		public int lineID = -1;
		public bool isOn = true;
		public bool hasBeenChosen;
	}

	// Dialogue options: Interact shows them, RunOption picks one.
	public class Conversation : MonoBehaviour
	{
		public List<ButtonDialog> options = new List<ButtonDialog>();
		public int lastOption = -1;
		bool isActive;

		/// <summary>
		/// This stub only flags itself active, while Adventure Creator shows the options menu here.
		/// </summary>
		public void Interact()
		{
			isActive = true;
		}

		public bool IsActive() { return isActive; }

		ButtonDialog GetOption(int ID)
		{
			return options.Find(option => option.ID == ID);
		}

		public void RenameOption(int ID, string newLabel, int newLineID)
		{
			ButtonDialog option = GetOption(ID);
			if (option != null)
			{
				option.label = newLabel;
				option.lineID = newLineID;
			}
		}

		public void SetOptionState(int ID, bool flag)
		{
			ButtonDialog option = GetOption(ID);
			if (option != null)
			{
				option.isOn = flag;
			}
		}

		/// <summary>
		/// This stub only records the choice and ignores force and forceNoSkip, while Adventure
		/// Creator also runs the option's interaction.
		/// </summary>
		public void RunOption(int slot, bool force = false, bool forceNoSkip = false)
		{
			if (slot < 0 || slot >= options.Count)
			{
				return;
			}
			options[slot].hasBeenChosen = true;
			lastOption = slot;
			isActive = false;
		}
	}
}
