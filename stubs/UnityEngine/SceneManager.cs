// Plain stand-in for the Unity engine: SceneManager, Scene.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; }
		public int buildIndex { get; }
		internal int handle;
		internal Scene(string name, int buildIndex, int handle)
		{
			this.name = name;
			this.buildIndex = buildIndex;
			this.handle = handle;
		}
	}

	public static class SceneManager
	{
		static int nextHandle = 1;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		public static Scene GetActiveScene() { return Engine.activeScene; }

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Load(new Scene(sceneBuildIndex < Engine.sceneNames.Count ? Engine.sceneNames[sceneBuildIndex] : "", sceneBuildIndex, ++nextHandle), mode);
		}
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Load(new Scene(sceneName, Engine.sceneNames.IndexOf(sceneName), ++nextHandle), mode);
		}

		static void Load(Scene scene, LoadSceneMode mode)
		{
			Scene old = Engine.activeScene;
			// Loads at once and raises both events within this call, unlike Unity, which finishes
			// the load on the next frame.
			Engine.LoadScene(scene);
			activeSceneChanged?.Invoke(old, scene);
			sceneLoaded?.Invoke(scene, mode);
		}
	}
}
