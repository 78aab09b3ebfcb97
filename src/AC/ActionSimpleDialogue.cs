/*
 * Shows up to six dialogue options through a Conversation and waits for the player's choice. It
 * can then speak the chosen line, and it branches to the ending that matches the option. Run is a
 * polled state machine: the first call picks the conversation and sets up portraits, and later
 * calls fill and open the options, watch EndCutscene, read the choice and wait for the speech.
 * AssignValues and AssignParentList supply the speaker, speakee, parameters and local variables
 * that StartSpeech uses for tokens. Skip applies the last or default option directly and logs it,
 * and Reset clears the speech so a rerun starts over.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionSimpleDialogue : ActionCheckMultiple, ITranslatable
	{
		public int constantID;
		public Char speaker;

		public float waitTimeOffset;
		protected bool stopAction;
		public int nLines;

		protected Char runtimeSpeaker;
		protected Speech speech;
		protected LocalVariables localVariables;
		public Conversation runtimeConversation;

		public bool bDontSayOptions;
		public bool bStarted;

		public int parameterID = -1;
		public int messageParameterID = -1;
		public string playerExpression;
		public Char speakee;
		protected Char runtimeSpeakee;
		public int speakeeConstantID;

		/// <summary>
		/// Sized MAX_LINES; only the first nLines are shown, each matched to one ending.
		/// </summary>
		public string[] lMessageTexts = new string[MAX_LINES];
		public int[] lLineIDs = new int[MAX_LINES];

		/// <summary>
		/// Zero-based index of the chosen option, -1 until one is known; End uses it to select the
		/// ending.
		/// </summary>
		public int pickedOption = -1;

		public Conversation convo;
		private GameState old_gamestate;

		/// <summary>
		/// Records whether EndCutscene was already held when the action started, so that held press
		/// does not immediately pick the default.
		/// </summary>
		private bool bSkipDown;

		protected List<ActionParameter> ownParameters = new List<ActionParameter>();

		/// <summary>
		/// One-based, so 1 means the first option; it is reduced by 1 wherever an index is needed.
		/// </summary>
		public int iDefaultOption = 1;

		private const int MAX_LINES = 6;

		public ActionSimpleDialogue ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Dialogue;
			title = "Dialogue Options";
			description = "Displays and branches a variable number of dialogue options.";

			// Starts with two lines, two sockets and two endings.
			numSockets = 0;
			AddLine ();
			AddLine ();

		}


		/// <summary>
		/// Appends one empty line with line ID -1 and a matching Stop ending; nLines must be below
		/// MAX_LINES before the call.
		/// </summary>
		private void AddLine ()
		{
			lMessageTexts[nLines] = "";
			lLineIDs[nLines] = -1;

			nLines++;

			numSockets ++;
			ActionEnd newEnding = new ActionEnd (false);
			newEnding.resultAction = ResultAction.Stop;
			endings.Add (newEnding);
		}
		
		
		/// <summary>
		/// Translates only when the language index is above 0, then resolves tokens. Empty text
		/// starts no speech and leaves speech null.
		/// </summary>
		protected void StartSpeech (int _index)
		{
			string tempMessageText = lMessageTexts[_index];
			int tempLineID = lLineIDs[_index];
			
			int language = Options.GetLanguage ();
			if (language > 0)
			{
				tempMessageText = KickStarter.runtimeLanguages.GetTranslation (tempMessageText, lLineIDs[_index], language);
			}

			if (!string.IsNullOrEmpty (tempMessageText))
			{
				tempMessageText = AdvGame.ConvertTokens (tempMessageText, language, localVariables, ownParameters);

				// Refetch current speaker, to avoid potential persistence problems
				int speakerOldInstanceID = runtimeSpeaker.GetInstanceID ();
				Char refetchedSpeaker = GameObject.Find (runtimeSpeaker.name).GetComponent <Char>();
				speech = KickStarter.dialog.StartDialog (refetchedSpeaker, tempMessageText, false, tempLineID, true, false);

				// The subtitles menu checks dialog.isSpeechTextOn without refreshing the language, so turn it on explicitly
				PlayerMenus.GetMenuWithName("Subtitles").TurnOn (false, 0f);
			}
		}


		public override void AssignValues (List<ActionParameter> parameters)
		{
			// A null list keeps the previous parameters for token resolution.
			if (parameters != null)
			{
				ownParameters = parameters;
			}

			runtimeSpeaker = AssignFile <Char> (parameters, parameterID, constantID, speaker);

			runtimeSpeakee = AssignFile <Char> (parameters, -1, speakeeConstantID, speakee);
		}
	
	
		public override void AssignParentList (ActionList actionList)
		{
			if (actionList != null)
			{
				localVariables = UnityVersionHandler.GetLocalVariablesOfGameObject (actionList.gameObject);
			}

			// Falls back to the scene's local variables when there is no action list or its object
			// has none.
			if (localVariables == null)
			{
				localVariables = KickStarter.localVariables;
			}

			base.AssignParentList (actionList);
		}
		
		
		public override float Run ()
		{
			if (!isRunning)
			{
				// Set up start-time variables
				if (convo == null)
				{
					// Without convo, a scene object named DefaultConversation is used. If neither
					// exists, isRunning stays false and the null check below ends the action with
					// 0.
					GameObject convObj = GameObject.Find ("DefaultConversation");
					runtimeConversation = (convObj) ? convObj.GetComponent <Conversation>() : null;
				}
				else
				{
					runtimeConversation = convo;
				}
				
				if (runtimeConversation)
				{

					bStarted = false;
					isRunning = true;
					pickedOption = -1;
					bSkipDown = KickStarter.playerInput.InputGetButton ("EndCutscene");
					// For portrait menu get the portraits-menu-component and set the portrait
					if (runtimeSpeakee != null)
					{
						Menu portraitsMenu = PlayerMenus.GetMenuWithName ("Portraits");
						Portraits portraits = null;
						if (portraitsMenu != null)
						{
							portraits = (portraitsMenu.RuntimeCanvas)? portraitsMenu.RuntimeCanvas.gameObject.GetComponent <Portraits>() : null;
						}
						if (portraits != null)
						{
							if (runtimeSpeakee != null)
							{
								// With convo set, the characters' portraitIcon fields are used;
								// otherwise GetPortrait is called.
								portraits.SetRightPortrait ((convo)? runtimeSpeakee.portraitIcon : runtimeSpeakee.GetPortrait ());
							}
							if(!string.IsNullOrEmpty(playerExpression)){
								runtimeSpeaker.SetExpression (runtimeSpeaker.GetExpressionID (playerExpression));
							}else{
								runtimeSpeaker.ClearExpression ();
							}
							portraits.SetLeftPortrait ((convo)? runtimeSpeaker.portraitIcon : runtimeSpeaker.GetPortrait ());
							portraits.ShowPortraits ();
						}
					}
					
					// Short fixed delay before the options are opened on the next call.
					return 0.2f;
				}
			}

			if (runtimeConversation == null)
			{
				return 0f;
			}
		
			// While options are on screen, a fresh EndCutscene press runs the default option, and
			// releasing the button re-arms it.
			if (runtimeConversation.IsActive ())	
			{
				if (KickStarter.playerInput.InputGetButton ("EndCutscene"))
				{
					if (!bSkipDown)
					{
						runtimeConversation.RunOption(iDefaultOption-1, true);
					}
				}
				else
				{
					bSkipDown = false;
				}	
				return defaultPauseTime;
			}
			else if (!bStarted)
			{
				bStarted = true;
				if (nLines > 0)
				{
					for (int i=0; i < MAX_LINES; i++)
					{
						runtimeConversation.options[i].hasBeenChosen = false;
						if (i < nLines)
						{
							runtimeConversation.RenameOption (i+1, lMessageTexts[i], lLineIDs[i]);
							runtimeConversation.SetOptionState (i+1, true);
						}
						else
						{
							runtimeConversation.SetOptionState (i+1, false);
						}
					}
				}
				// The game state is saved before switching to DialogOptions and restored once the
				// conversation closes.
				old_gamestate = KickStarter.stateHandler.gameState;
				runtimeConversation.Interact ();
				PlayerMenus.GetMenuWithName ("Conversation").TurnOn (true);
				KickStarter.stateHandler.gameState = GameState.DialogOptions;
				return defaultPauseTime;
			}
			else if (speech == null)
			{
				if (KickStarter.stateHandler.gameState == GameState.DialogOptions)
				{
					KickStarter.stateHandler.gameState = old_gamestate;
				}	
				pickedOption = -1;
				// If several options report hasBeenChosen, the last in the list wins; with none,
				// pickedOption stays -1.
				foreach (ButtonDialog button in runtimeConversation.options)
				{
					if (button.hasBeenChosen)
					{
						pickedOption = button.ID-1;
					}
				}
				if (bDontSayOptions)
				{
					isRunning = false;
				}
				else
				{
					// The speech started here is polled in the branches below, and the action
					// finishes once it ends.
					StartSpeech (pickedOption);
				}
				PlayerMenus.GetMenuWithName ("Conversation").TurnOff (true);
				return defaultPauseTime;
			}
			else if (speech.isAlive)
			{
				return defaultPauseTime;
			}
			else
			{
				isRunning = false;
				return 0f;
			}
		}
		

		public override void Skip ()
		{
			// Uses the conversation's lastOption, falling back to the default when there is none
			// or the options are still open.
			int iPick = (runtimeConversation) ? runtimeConversation.lastOption : -1;
			if (iPick == -1 || KickStarter.stateHandler.gameState == GameState.DialogOptions)
				iPick = iDefaultOption-1;

			pickedOption = iPick;

			if (runtimeConversation)
			{
				runtimeConversation.RunOption (iPick, true, true);

				Menu menu = PlayerMenus.GetMenuWithName ("Conversation");
				menu.TurnOff (false, 0f);

				menu = PlayerMenus.GetMenuWithName ("Portraits");
				Portraits portraits = (menu) ? menu.RuntimeCanvas.GetComponent <Portraits>() : null;
				if (portraits)
				{
					portraits.HidePortraits (true);
				}
			}
			KickStarter.dialog.KillDialog (true, true, SpeechMenuLimit.All, SpeechMenuType.All, "");

			// The log entry indexes the line arrays with the zero-based iPick.
			if (nLines > 0)
			{
				SpeechLog log = new SpeechLog ();
				log.lineID = lLineIDs [iPick];
				log.fullText = lMessageTexts [iPick];
				log.speakerName = runtimeSpeaker.name;
				KickStarter.runtimeVariables.AddToSpeechLog (log);
			}
		}


		public Char Speaker
		{
			get
			{
				return speaker;
			}
		}


		/// <summary>
		/// The chosen index selects the ending socket; with no lines the action stops.
		/// </summary>
		public override ActionEnd End (List<Action> actions)
		{
			if (nLines > 0)
			{
				return ProcessResult (pickedOption, actions);
			}
			return GenerateStopActionEnd ();
		}


		public override void Reset (ActionList actionList)
		{
			// speech must be cleared so the next run reaches the speech == null branch again.
			base.Reset (actionList);
			speech = null;
		}


		public string GetTranslatableString (int index)
		{
			return lMessageTexts[index];
		}
		

		public int GetTranslationID (int index)
		{
			return lLineIDs[index];
		}
	}

}
