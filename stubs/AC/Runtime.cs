// Plain stand-in for the Adventure Creator toolkit: runtime parts (StateHandler, PlayerInput, PlayerInteraction, PlayerCursor, PlayerMovement, RuntimeLanguages).
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	public class StateHandler : MonoBehaviour
	{
		GameState state = GameState.Normal;
		int cutscenes;
		bool movementOn = true;
		public readonly List<Remember> registered = new List<Remember>();

		public GameState gameState
		{
			get { return state; }
			set
			{
				if (state != value)
				{
					state = value;
					EventManager.Call_OnEnterGameState(value);
				}
			}
		}

		public void StartCutscene()
		{
			cutscenes++;
			gameState = GameState.Cutscene;
		}

		public void EndCutscene()
		{
			cutscenes = Mathf.Max(0, cutscenes - 1);
			if (cutscenes == 0 && gameState == GameState.Cutscene)
			{
				gameState = GameState.Normal;
			}
		}

		public bool IsInCutscene() { return gameState == GameState.Cutscene; }
		public bool CanInteract() { return gameState == GameState.Normal; }
		public bool MovementIsOff => !movementOn;
		public bool GetMovementSystem() { return movementOn; }
		public void SetMovementSystem(bool state) { movementOn = state; }
		/// <summary>
		/// This stub always reports true, while Adventure Creator reports whether the player system
		/// is on.
		/// </summary>
		public bool GetPlayerSystem() { return true; }

		// Keeps a Remember component known while its GameObject is inactive.
		public void Register(Remember remember)
		{
			if (!registered.Contains(remember))
			{
				registered.Add(remember);
			}
		}
	}

	// Buttons and axes go through the delegates when set (as the game's RewiredInputListener does).
	public class PlayerInput : MonoBehaviour
	{
		public delegate bool InputButtonDelegate(string buttonName);
		public delegate float InputAxisDelegate(string axisName);
		public delegate bool InputAnyKeyDelegate();

		public InputButtonDelegate InputGetButtonDownDelegate, InputGetButtonUpDelegate, InputGetButtonDelegate;
		public InputAxisDelegate InputGetAxisDelegate;
		public InputAnyKeyDelegate InputGetAnyKeyDelegate;

		public bool bIgnoreMenuOneTick;
		public bool canKeyboardControlMenusDuringGameplay;
		public bool ShouldBlockHighlights;
		public DragState dragState = DragState.None;

		/// <summary>
		/// With no delegate set this stub returns false and ignores showError, while Adventure
		/// Creator falls back to Unity's Input.GetButtonDown.
		/// </summary>
		public bool InputGetButtonDown(string buttonName, bool showError = false)
		{
			return InputGetButtonDownDelegate != null && InputGetButtonDownDelegate(buttonName);
		}

		/// <summary>
		/// With no delegate set this stub returns false, while Adventure Creator falls back to
		/// Unity's Input.GetButton.
		/// </summary>
		public bool InputGetButton(string buttonName)
		{
			return InputGetButtonDelegate != null && InputGetButtonDelegate(buttonName);
		}

		public float InputGetAxis(string axisName)
		{
			return InputGetAxisDelegate != null ? InputGetAxisDelegate(axisName) : Input.GetAxis(axisName);
		}

		public bool InputAnyKey()
		{
			return InputGetAnyKeyDelegate != null ? InputGetAnyKeyDelegate() : Input.anyKeyDown;
		}

		public bool IsShowingHotspots => InputGetButton("FlashHotspots");
		bool wasShowingHotspots;

		// The game's patch: holding "FlashHotspots" shows all hotspots' highlights, letting go hides them.
		void Update()
		{
			if (IsShowingHotspots) KickStarter.hotspotHighlights.ShowAll();
			else if (wasShowingHotspots) KickStarter.hotspotHighlights.HideAll();
			wasShowingHotspots = IsShowingHotspots;
		}

		public MouseState GetMouseState()
		{
			if (Input.GetMouseButtonDown(0)) return MouseState.SingleClick;
			if (Input.GetMouseButtonDown(1)) return MouseState.RightClick;
			if (Input.GetMouseButton(0)) return MouseState.HeldDown;
			if (Input.GetMouseButtonUp(0)) return MouseState.LetGo;
			return MouseState.Normal;
		}

		public Vector2 GetMousePosition()
		{
			return Input.mousePosition;
		}

		public Vector2 GetInvertedMouse()
		{
			Vector2 position = GetMousePosition();
			return new Vector2(position.x, Screen.height - position.y);
		}

		public DragState GetDragState() { return dragState; }

		public bool IsInvItemActive()
		{
			return KickStarter.runtimeInventory.SelectedItem != null;
		}
	}

	public class PlayerInteraction : MonoBehaviour
	{
		Hotspot movingTo;

		public Hotspot GetHotspotMovingTo() { return movingTo; }
		public void StopMovingToHotspot() { movingTo = null; }
		public void UpdateInteractionLabel() { }

		public void UseHotspot(Hotspot hotspot)
		{
			hotspot.RunUseInteraction();
		}

		public void UseInventoryOnHotspot(Hotspot hotspot, int invID, bool clickedOnHotspot = false)
		{
			hotspot.RunInventoryInteraction(invID);
		}
	}

	public class PlayerCursor : MonoBehaviour
	{
		/// <summary>
		/// This stub draws nothing, while Adventure Creator draws the cursor here.
		/// </summary>
		public void DrawCursor() { }
	}

	// With Direct movement in normal play, the movement stick walks the player toward a target one step
	// ahead, kept on walkable ground by the game's ControllerNavigationValidator.
	public class PlayerMovement : MonoBehaviour
	{
		public void StopPlayerMovement()
		{
			if (KickStarter.player != null)
			{
				KickStarter.player.EndPath();
			}
		}

		void Update()
		{
			Player player = KickStarter.player;
			Vector3 stick = new Vector3(KickStarter.playerInput.InputGetAxis("Horizontal"), KickStarter.playerInput.InputGetAxis("Vertical"));
			if (player == null || stick == Vector3.zero || KickStarter.settingsManager.movementMethod != MovementMethod.Direct
				|| KickStarter.stateHandler.gameState != GameState.Normal || KickStarter.stateHandler.MovementIsOff)
			{
				return;
			}
			float step = player.walkSpeedScale * Time.deltaTime;
			Vector3 position = player.transform.position;
			Vector3 target = ControllerNavigationValidator.GetValidNavMeshPosition(position, position + stick * step);
			player.transform.position = Vector3.MoveTowards(position, target, step);
		}
	}

	// Translations come from the SpeechManager's lines: language 0 is the original text.
	public class RuntimeLanguages : MonoBehaviour
	{
		public string GetTranslation(string originalText)
		{
			SpeechLine line = KickStarter.speechManager.GetLine(originalText);
			return GetTranslation(originalText, line != null ? line.lineID : -1, Options.GetLanguage());
		}

		public string GetTranslation(string originalText, int lineID, int language)
		{
			if (language <= 0 || lineID < 0)
			{
				return originalText;
			}
			SpeechLine line = KickStarter.speechManager.GetLine(lineID);
			if (line == null || language > line.translationText.Count || string.IsNullOrEmpty(line.translationText[language - 1]))
			{
				return originalText;
			}
			return line.translationText[language - 1];
		}

		// Speech audio is loaded from Resources at the path the SpeechManager's naming gives the line.
		public AudioClip GetSpeechAudioClip(int lineID, string speakerName)
		{
			SpeechManager manager = KickStarter.speechManager;
			SpeechLine line = manager.GetLine(lineID);
			if (line == null || manager.GetAutoAssetPathAndNameOverride == null)
			{
				return null;
			}
			string path = manager.GetAutoAssetPathAndNameOverride(line, manager.languages[Mathf.Max(0, Options.GetLanguage())], false);
			return string.IsNullOrEmpty(path) ? null : Resources.Load<AudioClip>(path);
		}
	}
}
