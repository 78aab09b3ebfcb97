using UnityEngine;
using FuryStudios;
using FuryStudios.FurySDK;
using AC;
using System.Linq;

/// <summary>
/// Holds unlocked achievements as two 32-bit masks, ids 0-31 in AchievementData and 32 and up in
/// AchievementData2, saved as text "first|second" in profile.dat.
/// </summary>
public class PersistentDataHandler : MonoBehaviour
{
	[System.Serializable]
	public struct LinkedAchievements
	{
		[SerializeField]
		public eAchievement[] Prerequisites;
		[SerializeField]
		public eAchievement Unlock;
		[SerializeField]
		public int HowManyRequired;
	}

	/// <summary>
	/// Bit n is achievement n; for example ids 0 and 3 give 9.
	/// </summary>
	public static uint AchievementData = 0U;
	public static uint AchievementData2 = 0U;

	private const string filename = "profile.dat";

	[SerializeField]
	public LinkedAchievements[] linkedAchievements;

	/// <summary>
	/// Static copies let the static unlock methods reach the inspector values; the most recently
	/// enabled instance overwrites them.
	/// </summary>
	private static LinkedAchievements[] linkedAchievementsStatic;


	public ActionListAsset ALOnAchievementUnlocked;
	public static ActionListAsset ALOnAchievementUnlockedStatic;

	public void OnEnable()
	{
		linkedAchievementsStatic = this.linkedAchievements;
		ALOnAchievementUnlockedStatic = this.ALOnAchievementUnlocked;

		// Loading replays unlocks through Platform.SDK, so it waits for OnSDKInit when the SDK is
		// not ready yet.
		if ((object)Platform.SDK == null)
			Platform.OnSDKInit += LoadDataFromDisk;
		else
			LoadDataFromDisk();

		// Two uints hold 64 bits, so more than 64 enum names cannot be stored.
		if (System.Enum.GetNames(typeof(eAchievement)).Length > 64)
			Debug.LogError("PersistentDataHandler: Achievement data count exceeded! Add another integer to store more data.");
	}
	public void OnDisable()
	{
		Platform.OnSDKInit -= LoadDataFromDisk;
	}


	/// <summary>
	/// Load callback for profile.dat. Empty or unsplittable text leaves the masks unchanged and
	/// only logs; a non-numeric part makes Convert throw.
	/// </summary>
	public static int OnLoad(string _Data)
	{
		if (!string.IsNullOrEmpty(_Data))
		{
			var split = _Data.Split('|');
			if (split.Length > 1)
			{
				// Only the first two fields are read; extra '|' parts are ignored.
				AchievementData = System.Convert.ToUInt32(split[0]);
				AchievementData2 = System.Convert.ToUInt32(split[1]);

				Debug.Log("PersistentDataHandler: Successfully loaded data: " + AchievementData + ", " + AchievementData2);

				// Call SDK for every achievement that's done cause we might've been for another profile
				for (int i = 0; i < 40; i++)
				{
					// Every stored unlock is pushed to the SDK again, because the platform profile
					// may differ from the one the file was written under.
					if (IsAchievementAchieved(i))
					{
						Platform.SDK.SetAchievementProgress((AchievementID)Utility.GetEnumDesc((eAchievement)i), 1);
					}
				}
			}
			else
				Debug.LogWarning("PersistentDataHandler: Error deserializing data: " + _Data);
		}
		else
			Debug.LogWarning("PersistentDataHandler: " + filename + " not found. Persistent data will be cleared.");

		return 0;
	}
	/// <summary>
	///  Save persistent data to disk.
	/// </summary>
	public static void SaveDataToDisk()
	{
		SaveFileHandler_FurySdk file_handler = SaveSystem.SaveFileHandler as SaveFileHandler_FurySdk;
		if (file_handler != null)
		{
			file_handler.SaveRaw(filename, AchievementData.ToString() + '|' + AchievementData2.ToString());
		}
		else
			Debug.LogWarning("PersistentDataHandler: SaveFileHandler_FurySdk not found when trying to save achievement data!");
	}
	/// <summary>
	///  Load data from disk.
	/// </summary>
	public static void LoadDataFromDisk()
	{
		SaveFileHandler_FurySdk file_handler = SaveSystem.SaveFileHandler as SaveFileHandler_FurySdk;
		if (file_handler != null)
		{
			file_handler.LoadRaw(filename, OnLoad);
		}
		else
			Debug.LogWarning("PersistentDataHandler: SaveFileHandler_FurySdk not found when trying to load achievement data!");
	}

	/// <summary>
	/// Linear search of the first 40 enum values by description; returns -1 when none matches.
	/// </summary>
	private static int AchievementNameToID(string _Achievement)
	{
		for (int i = 0; i < 40; i++)
		{
			if (_Achievement.Equals(Utility.GetEnumDesc((eAchievement)i)))
			{
				return i;
			}
		}

		return -1;
	}
		
	/// <summary>
	/// Ids 0-31 test the first mask and 32 and up test the second; for example 35 tests bit 3 of
	/// AchievementData2.
	/// </summary>
	public static bool IsAchievementAchieved(int _Achievement)
	{
		if(_Achievement < 32)
			return (AchievementData & (1 << _Achievement)) > 0;
		else
			return (AchievementData2 & (1 << (_Achievement - 32))) > 0;
	}

	public static bool IsAchievementAchieved(string _Achievement)
	{
		int inAch = AchievementNameToID(_Achievement);
		return inAch != -1 && IsAchievementAchieved(inAch);
	}

	/// <summary>
	/// True when at least HowManyRequired of the listed prerequisites are unlocked; a count of 0 is
	/// always met.
	/// </summary>
	private static bool CheckPrequisite(LinkedAchievements linkedAch)
	{
		int Prerequisites = 0;

		for (int i = 0; i < linkedAch.Prerequisites.Length; i++)
		{
			int inAch = (int)linkedAch.Prerequisites[i];
			if (IsAchievementAchieved(inAch))
			{
				Prerequisites++;
			}
		}
		return Prerequisites >= linkedAch.HowManyRequired;
	}

	/// <summary>
	/// Runs after a bit actually changed. It unlocks any linked achievement whose prerequisites are
	/// now met, saves, and for unlocks starts the notification list.
	/// </summary>
	private static void PostAchievementUnlocked(eAchievement _Achievement, bool _bResetUnlock)
	{
		bool bAllowSave = true;

		for (int i = 0; i < linkedAchievementsStatic.Length; i++)
		{
			LinkedAchievements linkedAch = linkedAchievementsStatic[i];

			for (int j = 0; j < linkedAch.Prerequisites.Length; j++)
			{
				if (_Achievement == linkedAch.Prerequisites[j])
				{
					if (!_bResetUnlock && CheckPrequisite(linkedAch) && !IsAchievementAchieved((int)linkedAch.Unlock))
					{
						// The nested OnAchievementChange sets the linked bit and saves, so this
						// save is skipped.
						bAllowSave = false; // We'll save after the unlock.
						OnAchievementChange(Utility.GetEnumDesc(linkedAch.Unlock), false);
						// This only leaves the prerequisite scan for this entry; later entries are
						// still checked.
						break;
					}
				}
			}
		}

		if (bAllowSave)
		{
			SaveDataToDisk();
		}

		if (_bResetUnlock == false)
		{
			if (ALOnAchievementUnlockedStatic != null)
			{
				// Only one notification runs at a time; parameter 0 must be a string that takes
				// the achievement's description.
				ALOnAchievementUnlockedStatic.KillAllInstances();
				ALOnAchievementUnlockedStatic.parameters[0].stringValue = Utility.GetEnumDesc(_Achievement);
				AC.AdvGame.RunActionListAsset(ALOnAchievementUnlockedStatic, -1);
			}
		}
	}

	/// <summary>
	/// Unlock all achievements.
	/// Only runs in debug builds.
	/// </summary>
	public static void UnlockAllAchievements()
	{
		if (Debug.isDebugBuild)
		{
			for (int ach = 0; ach < 40; ach++)
			{
				OnAchievementChange(Utility.GetEnumDesc((eAchievement)ach), false);
			}

			SaveDataToDisk();
		}
	}
	/// <summary>
	/// Reset all achievements.
	/// Only runs in debug builds.
	/// </summary>
	public static void ResetAllAchievements()
	{
		if (Debug.isDebugBuild)
		{
			for (int ach = 0; ach < 40; ach++)
			{
				OnAchievementChange(Utility.GetEnumDesc((eAchievement)ach), true);
			}

			SaveDataToDisk();
		}
	}

	/// <summary>
	/// Method that will be called when a change happend to an achievement
	/// </summary>
	/// <param name="_Achievement">The unlocked achievement</param>
	/// <param name="_bResetUnlock">Whether or not the unlock is being reset</param>
	public static void OnAchievementChange(string _Achievement, bool _bResetUnlock)
	{
		// An unknown name changes neither the SDK nor the bits.
		int ID = AchievementNameToID( _Achievement );
		if (ID == -1)
		{
			Debug.LogWarning("ERROR: Could not find achievement \"" + _Achievement + "\" in enum list?");
			return;
		}

		Debug.Log( (_bResetUnlock ? "Reset" : "Unlocked") + " achievement with ID \"" + _Achievement + "\"");

		if (_bResetUnlock)
			Platform.SDK.LockAchievement((AchievementID)_Achievement);
		else
			Platform.SDK.SetAchievementProgress((AchievementID)_Achievement, 1);

		// Generate a number with all the achievements.
		uint data;
		int inAch = AchievementNameToID(_Achievement);

		// Same split as IsAchievementAchieved: 32 and up goes to the second mask at ID - 32.
		if (inAch < 32)
		{
			// Do bitwise operation
			if (_bResetUnlock)
			{
				// Clear bit
				data = AchievementData & ~(uint)(1 << ID);
			}
			else
			{
				// Set bit
				data = AchievementData | (uint)(1 << ID);
			}

			// Check if we really achieved a new one, because Prereqs can trigger twice.
			if (AchievementData != data)
			{
				// The mask is stored before PostAchievementUnlocked, so prerequisite checks there
				// already see this unlock.
				AchievementData = data;
				PostAchievementUnlocked((eAchievement)inAch, _bResetUnlock);
			}
		}
		else
		{
			// Do bitwise operation
			if (_bResetUnlock)
			{
				data = AchievementData2 & ~(uint)(1 << (ID - 32));
			}
			else
			{
				data = AchievementData2 | (uint)(1 << (ID - 32));
			}

			// Check if we really achieved a new one, because Prereqs can trigger twice.
			if (AchievementData2 != data)
			{
				AchievementData2 = data;
				PostAchievementUnlocked((eAchievement)inAch, _bResetUnlock);
			}
		}
	}
}
