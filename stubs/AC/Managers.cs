// Plain stand-in for the Adventure Creator toolkit: the managers and static helpers (AdvGame, ACDebug, UnityVersionHandler).
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	public class SettingsManager : ScriptableObject
	{
		public InputMethod inputMethod = InputMethod.MouseAndKeyboard;
		public HotspotDetection hotspotDetection = HotspotDetection.MouseOver;
		public MovementMethod movementMethod = MovementMethod.PointAndClick;
		public bool inventoryDisableUnhandled, inventoryDisableDefined, inventoryDragDrop;
		public PlayerSwitching playerSwitching = PlayerSwitching.DoNotAllow;
		public List<PlayerPrefab> players = new List<PlayerPrefab>();
		public List<InvVar> sceneAttributes = new List<InvVar>();
		public float defaultMasterVolume = 1f, defaultMusicVolume = 0.6f, defaultSfxVolume = 0.9f, defaultSpeechVolume = 1f;

		/// <summary>
		/// Always false in this stub, whatever movementMethod holds. Adventure Creator reports true
		/// when the movement method is first person.
		/// </summary>
		public bool IsInFirstPerson() { return false; }
	}

	// Holds the game's lines (by id and text) and languages (0 is the original).
	public class SpeechManager : ScriptableObject
	{
		public delegate string GetAutoAssetPathAndNameDelegate(SpeechLine speechLine, string language, bool forLipsync);

		public const string AutoSpeechFolder = "Speech/";
		public GetAutoAssetPathAndNameDelegate GetAutoAssetPathAndNameOverride;
		public List<SpeechLine> lines = new List<SpeechLine>();
		public List<string> languages = new List<string> { "Original" };
		public List<Font> languageFonts = new List<Font>();
		public bool displayForever;
		public bool allowGameplaySpeechSkipping;

		public SpeechLine GetLine(int lineID)
		{
			return lines.Find(line => line.lineID == lineID);
		}

		public SpeechLine GetLine(string text)
		{
			return lines.Find(line => line.text == text);
		}
	}

	public class MenuManager : ScriptableObject
	{
		public List<Menu> menus = new List<Menu>();
	}

	public class NavigationManager : ScriptableObject
	{
		public NavigationEngine navigationEngine = new NavigationEngine();
	}

	public class References
	{
		public SpeechManager speechManager => KickStarter.speechManager;
	}

	public interface ITranslatable { }

	public interface IMenuDynamicText { }

	public class Cutscene : ActionList { }

	public static class AdvGame
	{
		public static References GetReferences()
		{
			return new References();
		}

		// parameterID -1: no parameter is set before the run
		public static void RunActionListAsset(ActionListAsset actionListAsset, int parameterID = -1)
		{
			if (actionListAsset != null) actionListAsset.Interact();
		}

		public static string ConvertTokens(string text, int languageNumber, LocalVariables localVariables, List<ActionParameter> parameters)
		{
			// Returns the text unchanged in this stub, so no tokens are replaced. Adventure
			// Creator's version swaps text tokens, such as variable tokens, for their values.
			return text;
		}

		public static Vector3 GetScreenDirection(Vector3 originWorldPosition, Vector3 targetWorldPosition)
		{
			return targetWorldPosition - originWorldPosition;
		}

		public static Vector3 GetScreenNavMesh(Vector3 targetWorldPosition)
		{
			return targetWorldPosition;
		}
	}

	public static class ACDebug
	{
		public static void Log(string message, Object context = null) { Debug.Log(message); }
		public static void LogWarning(string message, Object context = null) { Debug.LogWarning(message); }
	}

	public static class UnityVersionHandler
	{
		public static LocalVariables GetLocalVariablesOfGameObject(GameObject _gameObject)
		{
			LocalVariables local = _gameObject != null ? _gameObject.GetComponent<LocalVariables>() : null;
			return local != null ? local : KickStarter.localVariables;
		}

		public static void SetCursorVisibility(bool state)
		{
			Cursor.visible = state;
		}
	}
}
