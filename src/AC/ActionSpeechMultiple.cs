using System.Collections.Generic;
using UnityEngine;

namespace AC
{

	[System.Serializable]
	public class ActionSpeechMultiple : Action, ITranslatable
	{
		public int constantID;

		public int parameterID = -1;
		public int messageParameterID = -1;

		public int nLines = 1;
		/// <summary>
		/// Fixed capacity of every per-line array; nLines has to stay at or below this, or indexing
		/// throws.
		/// </summary>
		private const int MAX_LINES = 32;

		public float waitTimeOffset;
		public Char[] speaker = new Char[MAX_LINES];
		public string[] messageText = new string[MAX_LINES];
		public int[] lineID = new int[MAX_LINES];

		protected Char[] runtimeSpeaker = new Char[MAX_LINES];

		/// <summary>
		/// Seconds to wait after each line ends: entry i is the pause between line i and line i+1,
		/// and the last entry delays the end of the whole action.
		/// </summary>
		public float[] lWaitTimes = new float[MAX_LINES];


		protected List<ActionParameter> ownParameters = new List<ActionParameter>();
		/// <summary>
		/// Index of the line now playing, shared between Run, Skip and StartSpeech; reset to 0 on
		/// each fresh Run and advanced when a line's Speech stops being alive.
		/// </summary>
		private int currentLine;
		protected bool stopAction;
		protected Speech speech;

		protected LocalVariables localVariables;

		public bool bDelaysBetweenLines = false;
		protected bool startAction = false;

		public bool bBackground = false;
		public bool bSkippable = false;

		public ActionSpeechMultiple()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Play speech (multiple)";
			description = "Makes multiple characters talk.";
		}

		public override void AssignValues(List<ActionParameter> parameters)
		{

			if (parameters != null)
			{
				// StartSpeech uses this list to replace parameter tokens; a null list leaves the
				// previous one in place.
				ownParameters = parameters;
			}

			for (int i = 0; i < nLines; i++)
			{
				// Every line is resolved with the same parameterID and constantID, falling back to
				// that line's serialized speaker.
				runtimeSpeaker[i] = AssignFile<Char>(parameters, parameterID, constantID, speaker[i]);

				if (runtimeSpeaker[i] != null && runtimeSpeaker[i] is Player && KickStarter.settingsManager.playerSwitching == PlayerSwitching.Allow && KickStarter.player != null)
				{
					ConstantID speakerConstantID = runtimeSpeaker[i].GetComponent<ConstantID>();
					ConstantID playerConstantID = KickStarter.player.GetComponent<ConstantID>();
					// True when exactly one of the two has a ConstantID, or when both have one and
					// the IDs differ.
					if ((speakerConstantID == null && playerConstantID != null) ||
						(speakerConstantID != null && playerConstantID == null) ||
						(speakerConstantID != null && playerConstantID != null && speakerConstantID.constantID != playerConstantID.constantID))
					{
						// Player might not use the same instance if disabled in the hierarchy.  Get the instance from the prefab
						Player player = (runtimeSpeaker[i] as Player);
						foreach (PlayerPrefab playerPrefab in KickStarter.settingsManager.players)
						{
							if (playerPrefab != null && playerPrefab.playerOb == player)
							{
								// Only the first prefab whose playerOb is this speaker is used; if
								// it has an associated NPC prefab with a ConstantID, the speaker
								// is resolved again by that ID, with the current speaker as
								// fallback.
								if (player.associatedNPCPrefab != null)
								{
									ConstantID prefabNPCCharacter = player.associatedNPCPrefab.GetComponent<ConstantID>();
									if (prefabNPCCharacter != null)
									{
										runtimeSpeaker[i] = AssignFile<Char>(parameters, parameterID, prefabNPCCharacter.constantID, runtimeSpeaker[i]);
									}
								}
								break;
							}
						}
					}
				}

				// Text and line ID are written back into the same arrays, so StartSpeech, Skip and
				// the translation getters read the parameter-assigned values.
				messageText[i] = AssignString(parameters, messageParameterID, messageText[i]);
				lineID[i] = AssignLineID(parameters, messageParameterID, lineID[i]);
			}
		}

		public override void AssignParentList(ActionList actionList)
		{
			if (actionList != null)
			{
				localVariables = UnityVersionHandler.GetLocalVariablesOfGameObject(actionList.gameObject);
			}

			// Falls back to the scene-wide KickStarter.localVariables when the action list is null
			// or its GameObject has none.
			if (localVariables == null)
			{
				localVariables = KickStarter.localVariables;
			}

			base.AssignParentList(actionList);
		}

		public override float Run()
		{
			if (KickStarter.speechManager == null)
			{
				Log("No Speech Manager present", null);
				return 0f;
			}

			if (bBackground)
			{
				// Background speech can be skipped during gameplay only when bSkippable is set;
				// Skip sets this back to false.
				KickStarter.speechManager.allowGameplaySpeechSkipping = bSkippable;
			}

			// Without both a dialog and a state handler the action finishes at once without
			// speaking.
			if (KickStarter.dialog && KickStarter.stateHandler)
			{
				if (!isRunning)
				{
					// Each fresh start keeps the speakers AssignValues resolved through parameters,
					// constant IDs and player switching.
					for (int i = 0; i < nLines; i++)
					{
						runtimeSpeaker[i] = AssignFile<Char>(null, -1, -1, runtimeSpeaker[i]);
					}

					stopAction = false;
					isRunning = true;
					currentLine = 0;

					StartSpeech(currentLine);

					return defaultPauseTime;
				}
				else
				{

					// Set when the previous line ended and more lines remain; the next line starts
					// here, once the wait time returned for it has passed.
					if (startAction)
					{
						startAction = false;
						StartSpeech(currentLine);
					}

					// A Speech flagged continueFromSpeech ends the whole action, and the flag is
					// cleared first so it does not fire again; stopAction ends the action after
					// the final wait.
					if (stopAction || (speech != null && speech.continueFromSpeech))
					{
						if (speech != null)
						{
							speech.continueFromSpeech = false;
						}
						isRunning = false;
						return 0f;
					}

					if (speech == null || !speech.isAlive)
					{
						currentLine++;

						if (currentLine == nLines)
						{
							// A positive wait after the last line sets stopAction and returns that
							// wait; the next call then ends the action.
							if (lWaitTimes[currentLine - 1] > 0.0f)
							{
								stopAction = true;
								return lWaitTimes[currentLine - 1];
							}
							else
							{
								isRunning = false;
								return 0.0f;
							}
						}
						else
						{
							startAction = true;
							return lWaitTimes[currentLine - 1];
						}
					}
					else
					{
						return defaultPauseTime;
					}
				}
			}
			else
			{
				return 0f;
			}
		}

		public override void Skip()
		{

			if (bBackground)
			{
				KickStarter.speechManager.allowGameplaySpeechSkipping = false;
			}

			KickStarter.dialog.KillDialog(true, true, SpeechMenuLimit.All, SpeechMenuType.All);

			// Only the last line's expression is applied, leaving the speaker as if the whole
			// sequence had played.
			if (nLines > 0)
			{
				int lastIndex = nLines - 1;
				Char _speaker = AssignFile<Char>(null, -1, -1, runtimeSpeaker[lastIndex]);
				string _bubbleText = messageText[lastIndex];
				if (_speaker != null)
				{
					// The label runs from index 12, just past "[expression:", up to the first ']':
					// "[expression:happy]Hi" gives "happy". Text without that prefix clears the
					// expression instead.
					if (_bubbleText.StartsWith("[expression:"))
					{
						int i = _bubbleText.IndexOf("]");
						string expressionLabel = _bubbleText.Substring(12, i - 12);
						int expressionID = _speaker.GetExpressionID(expressionLabel);
						_speaker.SetExpression(expressionID);
					}
					else
					{
						_speaker.ClearExpression();
					}

				}
			}

			SpeechLog log = new SpeechLog();
			// Logs every line from currentLine to the end, including the line that was cut off;
			// lines before currentLine are not logged here.
			for (int i = currentLine; i < nLines; i++)
			{
				log.lineID = lineID[i];
				log.fullText = messageText[i];
				log.speakerName = (runtimeSpeaker[i] != null) ? runtimeSpeaker[i].name : "";
				KickStarter.runtimeVariables.AddToSpeechLog(log);
			}
		}


		/// <summary>
		/// Reads the serialized speaker array at currentLine, not runtimeSpeaker.
		/// </summary>
		public Char Speaker
		{
			get
			{
				return speaker[currentLine];
			}
		}

		public string GetTranslatableString(int index)
		{
			return messageText[index];
		}

		public int GetTranslationID(int index)
		{
			return lineID[index];
		}

		protected void StartSpeech(int _index)
		{

			string processedText = messageText[_index];
			int linID = lineID[_index];

			// Language 0 keeps the stored text; any other language looks the text up by this
			// line's ID.
			int language = Options.GetLanguage();
			if (language > 0)
			{
				processedText = KickStarter.runtimeLanguages.GetTranslation(processedText, lineID[_index], language);
			}

			// Empty text creates no new Speech, so Run keeps testing whatever speech already
			// holds.
			if (!string.IsNullOrEmpty(processedText))
			{
				processedText = AdvGame.ConvertTokens(processedText, language, localVariables, ownParameters);

				// A line with no speaker is narration.
				if (runtimeSpeaker[_index] == null)
				{
					speech = KickStarter.dialog.StartDialog(null, processedText, bBackground, linID, true);
					return;
				}

				int instanceID = runtimeSpeaker[_index].GetInstanceID();
				{
					// The scene object with the same name as the resolved speaker supplies the
					// Char that speaks; if no such object exists, no Speech is started.
					UnityEngine.GameObject speakerObject = GameObject.Find(runtimeSpeaker[_index].name);
					if (speakerObject != null)
					{
						Char sceneSpeaker = speakerObject.GetComponent<Char>();

						speech = KickStarter.dialog.StartDialog(sceneSpeaker, processedText, bBackground, linID, true);
					}
				}
			}
		}


	}

}
