using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Sets the game up as the start does, on a fresh engine and an empty data folder.
public static class TestGame
{
	public static GameObject Start()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
		Directory.CreateDirectory(Application.persistentDataPath);
		GameObject engine = GameStart.Setup();
		Frames(1);
		return engine;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.PlayFrame();
		}
	}
}
