using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Sets the game up as the start does, on a fresh engine and an empty data folder.
public static class TestGame
{
	public static GameObject Start()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
		return Restart();
	}

	// Starts the game again on the same data folder, with the statics a new process would have.
	public static GameObject Restart()
	{
		Engine.Reset();
		FuryStudios.Platform.Reset();
		PersistentDataHandler.AchievementData = PersistentDataHandler.AchievementData2 = 0;
		Footsteps.assetBundle = null;
		GameObject engine = GameStart.Setup();
		Frames(1);
		return engine;
	}

	// An ActionList asset that marks a puzzle solved, for a cutscene whose running a test checks.
	public static AC.ActionListAsset FlagList(ePuzzleFlag flag)
	{
		AC.ActionSetPuzzleFlag set = ScriptableObject.CreateInstance<AC.ActionSetPuzzleFlag>();
		set.PuzzleFlag = flag;
		AC.ActionListAsset asset = ScriptableObject.CreateInstance<AC.ActionListAsset>();
		asset.actions.Add(set);
		return asset;
	}

	// A scene object's Variables component holding the named variables (ids in order from 0).
	public static AC.Variables Vars(GameObject go, string labels)
	{
		AC.Variables vars = go.AddComponent<AC.Variables>();
		foreach (string label in labels.Split(' '))
			vars.vars.Add(new AC.GVar { id = vars.vars.Count, label = label });
		return vars;
	}

	// Sends a message to a scene object through an ActionList, as a hotspot or cutscene of the game does.
	public static void Send(GameObject target, string message)
	{
		AC.ActionList list = new GameObject("Hotspot").AddComponent<AC.ActionList>();
		AC.ActionExecuteSendMessage send = ScriptableObject.CreateInstance<AC.ActionExecuteSendMessage>();
		send.ScriptObject = target;
		send.MethodName = message;
		list.actions.Add(send);
		list.Interact();
		Frames(3);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.PlayFrame();
		}
	}
}
