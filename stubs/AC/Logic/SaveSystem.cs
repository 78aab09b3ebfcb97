// Plain stand-in for the Adventure Creator toolkit: SaveSystem, SaveFile, Options, OptionsData.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace AC
{
	public enum LoadingGame { No, InSameScene }

	// A save slot: its file holds these fields and the saved game (screenshots stay in memory).
	public class SaveFile
	{
		public int saveID;
		public string label = "";
		public bool isAutoSave;
		public DateTime updatedTime;
		public int inGameDay;
		[System.Text.Json.Serialization.JsonIgnore] public Texture2D screenShot;
	}

	public class SavedVariable
	{
		public int id;
		public int val;
		public float floatVal;
		public string textVal;
	}

	public class SavedRemember
	{
		public int constantID;
		public string type;
		public string data;
	}

	public class SaveData
	{
		public SaveFile file;
		public List<SavedVariable> globals = new List<SavedVariable> ();
		public List<int> itemIDs = new List<int> ();
		public List<int> itemCounts = new List<int> ();
		public List<SavedRemember> remembers = new List<SavedRemember> ();
	}

	// Saves, loads and deletes slots as files save_ID.json under Application.persistentDataPath.
	// A slot number is a position in the gathered list (newest first; autosaves left out while HideAutoSaves).
	public class SaveSystem : MonoBehaviour
	{
		public static object SaveFileHandler;
		public LoadingGame loadingGame = LoadingGame.No;
		public bool HideAutoSaves;
		public bool IsGatheringSaveFiles { get; private set; }
		List<SaveFile> foundSaveFiles = new List<SaveFile> ();
		bool hasGathered;
		static readonly Dictionary<int, Texture2D> screenshots = new Dictionary<int, Texture2D> ();

		public static bool HasLoadedSaveFiles => KickStarter.saveSystem.hasGathered;

		protected void Awake ()
		{
			GatherSaveFiles ();
		}

		static string GetPath (int saveID)
		{
			return Path.Combine (Application.persistentDataPath, "save_" + saveID + ".json");
		}

		public Task GatherSaveFiles ()
		{
			IsGatheringSaveFiles = true;
			foundSaveFiles.Clear ();
			if (Directory.Exists (Application.persistentDataPath))
			{
				foreach (string path in Directory.GetFiles (Application.persistentDataPath, "save_*.json"))
				{
					SaveData data = ReadFile (path);
					if (data != null && data.file != null)
					{
						screenshots.TryGetValue (data.file.saveID, out data.file.screenShot);
						foundSaveFiles.Add (data.file);
					}
				}
			}
			foundSaveFiles.Sort ((a, b) => b.updatedTime.CompareTo (a.updatedTime));
			IsGatheringSaveFiles = false;
			hasGathered = true;
			return Task.CompletedTask;
		}

		static SaveData ReadFile (string path)
		{
			try
			{
				return JsonSerializer.Deserialize<SaveData> (File.ReadAllText (path), Serializer.options);
			}
			catch (Exception)
			{
				return null;
			}
		}

		List<SaveFile> VisibleSaves (bool includeAutoSaves)
		{
			return foundSaveFiles.Where (f => includeAutoSaves || !f.isAutoSave).ToList ();
		}

		static SaveFile GetSlot (int elementSlot)
		{
			List<SaveFile> saves = KickStarter.saveSystem.VisibleSaves (!KickStarter.saveSystem.HideAutoSaves);
			return (elementSlot >= 0 && elementSlot < saves.Count) ? saves[elementSlot] : null;
		}

		public int GetNumSaves (bool includeAutoSaves)
		{
			return VisibleSaves (includeAutoSaves).Count;
		}

		public static bool DoesSaveExist (int saveID)
		{
			return File.Exists (GetPath (saveID));
		}

		public static bool IsAutoSave (int elementSlot)
		{
			SaveFile file = GetSlot (elementSlot);
			return file != null && file.isAutoSave;
		}

		public static string GetSaveSlotLabel (int elementSlot)
		{
			SaveFile file = GetSlot (elementSlot);
			return (file != null) ? file.label : "";
		}

		public static int GetSaveSlotInGameDay (int elementSlot)
		{
			SaveFile file = GetSlot (elementSlot);
			return (file != null) ? file.inGameDay : -1;
		}

		public static DateTime GetSaveSlotDateTime (int elementSlot)
		{
			SaveFile file = GetSlot (elementSlot);
			return (file != null) ? file.updatedTime : DateTime.MinValue;
		}

		public static Texture2D GetSaveSlotScreenshot (int elementSlot)
		{
			SaveFile file = GetSlot (elementSlot);
			return (file != null) ? file.screenShot : null;
		}

		public void CreateScreenshot (System.Action<Texture2D> callback)
		{
			// Gives a blank texture a quarter of the screen size, with nothing captured from the
			// screen. In Adventure Creator, the screenshot is filled from the rendered screen.
			callback (new Texture2D (Mathf.Max (1, Screen.width / 4), Mathf.Max (1, Screen.height / 4)));
		}

		public static void SaveNewGame (bool overwriteLabel, string newLabel, Texture2D screenshot)
		{
			int saveID = 1;
			while (DoesSaveExist (saveID)) saveID++;
			Save (saveID, newLabel, screenshot);
		}

		public static void SaveGame (int elementSlot, int saveID, bool useSaveID, bool overwriteLabel, string newLabel, Texture2D screenshot)
		{
			if (!useSaveID)
			{
				SaveFile file = GetSlot (elementSlot);
				if (file == null)
				{
					SaveNewGame (overwriteLabel, newLabel, screenshot);
					return;
				}
				saveID = file.saveID;
				if (!overwriteLabel) newLabel = file.label;
			}
			Save (saveID, newLabel, screenshot);
		}

		static void Save (int saveID, string label, Texture2D screenshot)
		{
			SaveData data = new SaveData ();
			data.file = new SaveFile { saveID = saveID, label = label, updatedTime = DateTime.Now, inGameDay = GlobalVariables.GetIntegerValue (0, false), screenShot = screenshot };
			foreach (GVar var in KickStarter.variablesManager.vars)
			{
				data.globals.Add (new SavedVariable { id = var.id, val = var.val, floatVal = var.floatVal, textVal = var.textVal });
			}
			foreach (InvItem item in KickStarter.runtimeInventory.localItems)
			{
				data.itemIDs.Add (item.id);
				data.itemCounts.Add (item.count);
			}
			foreach (Remember remember in GetRemembers ())
			{
				data.remembers.Add (new SavedRemember { constantID = remember.constantID, type = remember.GetType ().Name, data = remember.SaveData () });
			}
			try
			{
				Directory.CreateDirectory (Application.persistentDataPath);
				File.WriteAllText (GetPath (saveID), JsonSerializer.Serialize (data, Serializer.options));
			}
			catch (Exception e)
			{
				EventManager.Call_OnFailSaving (saveID, e.Message);
				return;
			}
			screenshots[saveID] = screenshot;
			Options.optionsData.lastSaveID = saveID;
			Options.SaveOptions ();
			KickStarter.saveSystem.GatherSaveFiles ();
			EventManager.Call_OnFinishSaving (data.file);
		}

		static List<Remember> GetRemembers ()
		{
			List<Remember> remembers = new List<Remember> (UnityEngine.Object.FindObjectsOfType<Remember> ());
			foreach (Remember remember in KickStarter.stateHandler.registered)
			{
				if (remember != null && !remembers.Contains (remember)) remembers.Add (remember);
			}
			return remembers;
		}

		public static void LoadGame (int elementSlot)
		{
			SaveFile file = GetSlot (elementSlot);
			if (file == null)
			{
				EventManager.Call_OnFailLoading (elementSlot, "No save in slot " + elementSlot);
				return;
			}
			Load (file.saveID);
		}

		public static void ContinueGame ()
		{
			Load (Options.optionsData.lastSaveID);
		}

		static void Load (int saveID)
		{
			SaveData data = DoesSaveExist (saveID) ? ReadFile (GetPath (saveID)) : null;
			if (data == null || data.file == null)
			{
				EventManager.Call_OnFailLoading (saveID, "Unable to load save " + saveID);
				return;
			}
			SaveSystem saveSystem = KickStarter.saveSystem;
			screenshots.TryGetValue (saveID, out data.file.screenShot);
			EventManager.Call_OnBeforeLoading (data.file);
			saveSystem.loadingGame = LoadingGame.InSameScene;
			foreach (SavedVariable saved in data.globals)
			{
				GVar var = GlobalVariables.GetVariable (saved.id);
				if (var == null) continue;
				var.SetValue (saved.val);
				var.SetFloatValue (saved.floatVal);
				var.SetStringValue (saved.textVal ?? "");
				var.Upload (VariableLocation.Global, null);
			}
			RuntimeInventory inventory = KickStarter.runtimeInventory;
			inventory.SetNull ();
			inventory.localItems.Clear ();
			for (int i = 0; i < data.itemIDs.Count; i++)
			{
				InvItem item = KickStarter.inventoryManager.GetItem (data.itemIDs[i]);
				if (item == null) continue;
				item.count = data.itemCounts[i];
				inventory.localItems.Add (item);
			}
			foreach (Remember remember in GetRemembers ())
			{
				SavedRemember saved = data.remembers.Find (r => r.constantID == remember.constantID && r.type == remember.GetType ().Name);
				if (saved != null) remember.LoadData (saved.data, true);
			}
			Options.optionsData.lastSaveID = saveID;
			Options.SaveOptions ();
			saveSystem.loadingGame = LoadingGame.No;
			EventManager.Call_OnFinishLoading ();
		}

		public void DeleteSave (int elementSlot)
		{
			SaveFile file = GetSlot (elementSlot);
			if (file == null) return;
			File.Delete (GetPath (file.saveID));
			screenshots.Remove (file.saveID);
			GatherSaveFiles ();
			EventManager.Call_OnDeleteSave ();
		}
	}

	[System.Serializable]
	public class OptionsData
	{
		public int language;
		public int lastSaveID = -1;
	}

	// The player's options, kept in Options.json under Application.persistentDataPath.
	public class Options : MonoBehaviour
	{
		static OptionsData data;
		static string dataFolder;

		// Read again from the file when the data folder changes, as a new run of the game would.
		public static OptionsData optionsData
		{
			get
			{
				if (data == null || dataFolder != Application.persistentDataPath)
				{
					dataFolder = Application.persistentDataPath;
					string path = Path.Combine (Application.persistentDataPath, "Options.json");
					try
					{
						data = File.Exists (path) ? JsonSerializer.Deserialize<OptionsData> (File.ReadAllText (path), Serializer.options) : null;
					}
					catch (Exception) {}
					if (data == null) data = new OptionsData ();
				}
				return data;
			}
		}

		public static void SaveOptions ()
		{
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllText (Path.Combine (Application.persistentDataPath, "Options.json"), JsonSerializer.Serialize (optionsData, Serializer.options));
		}

		public static int GetLanguage ()
		{
			return optionsData.language;
		}

		public static string GetLanguageName ()
		{
			List<string> languages = KickStarter.speechManager.languages;
			int language = GetLanguage ();
			return (language >= 0 && language < languages.Count) ? languages[language] : "";
		}

		public static void SetLanguage (int language)
		{
			optionsData.language = language;
			SaveOptions ();
			EventManager.Call_OnChangeLanguage (language);
		}
	}
}
