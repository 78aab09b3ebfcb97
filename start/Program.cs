// The start: plays the engine's part of starting the game. It loads the game data, creates the
// persistent GameEngine object with the toolkit's runtime parts and the game's global components,
// builds the first scene's objects and plays frames until the game quits or the frames run out.
using AC;
using FuryStudios;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameStart
{
	public static GameObject Setup()
	{
		GameData.Load();
		GameObject engine = KickStarter.GameEngine;
		Object.DontDestroyOnLoad(engine);
		engine.AddComponent<PlayerMenus>();
		engine.AddComponent<PlayerMovement>();
		engine.AddComponent<RewiredInputListener>();
		Rewired.ReInput.Init();
		engine.AddComponent<PlatformManager>();
		engine.AddComponent<PersistentDataHandler>();
		engine.AddComponent<Notebook>();
		engine.AddComponent<RememberGlobals>().constantID = 1;
		engine.AddComponent<HotspotHighlightsSwitcher>();
		engine.AddComponent<SkipLoneActionLists>();
		new GameObject("LoadSplashScreen").AddComponent<LoadSplashScreen>();
		return engine;
	}

	public static void Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
		Platform.OnSDKInit += () => Debug.Log("Platform initialised");
		SceneManager.sceneLoaded += (scene, mode) => Debug.Log("Scene loaded: " + scene.name);
		Setup();
		for (int i = 0; i < frames && !Application.quitRequested; i++)
		{
			Engine.PlayFrame();
		}
	}
}
