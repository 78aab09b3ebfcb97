// Plain stand-in for the Adventure Creator toolkit: KickStarter.
using UnityEngine;

namespace AC
{
	// Managers are plain objects, created on first use (the start or a test may set them first).
	// Runtime parts are components on the persistent "GameEngine" GameObject, found or added on first use.
	public static class KickStarter
	{
		public static SettingsManager settingsManager = new SettingsManager();
		public static SpeechManager speechManager = ScriptableObject.CreateInstance<SpeechManagerCustom>();
		public static MenuManager menuManager = new MenuManager();
		public static VariablesManager variablesManager = new VariablesManager();
		public static InventoryManager inventoryManager = new InventoryManager();
		public static NavigationManager navigationManager = new NavigationManager();

		static GameObject engine;

		public static GameObject GameEngine
		{
			get
			{
				if (engine == null)
				{
					engine = GameObject.Find("GameEngine");
					if (engine == null)
					{
						engine = new GameObject("GameEngine");
					}
				}
				return engine;
			}
		}

		/// <summary>
		/// A missing runtime part is added to GameEngine on demand, so these getters never give
		/// null. The toolkit's own getters return null when the part is absent.
		/// </summary>
		public static T Part<T>() where T : Component
		{
			T part = GameEngine.GetComponent<T>();
			return (part != null) ? part : GameEngine.AddComponent<T>();
		}

		public static StateHandler stateHandler => Part<StateHandler>();
		public static PlayerInput playerInput => Part<PlayerInput>();
		public static PlayerMenus playerMenus => Part<PlayerMenus>();
		public static PlayerInteraction playerInteraction => Part<PlayerInteraction>();
		public static PlayerCursor playerCursor => Part<PlayerCursor>();
		public static PlayerMovement playerMovement => Part<PlayerMovement>();
		public static SceneChanger sceneChanger => Part<SceneChanger>();
		public static RuntimeLanguages runtimeLanguages => Part<RuntimeLanguages>();
		public static RuntimeInventory runtimeInventory => Part<RuntimeInventory>();
		public static RuntimeVariables runtimeVariables => Part<RuntimeVariables>();
		public static SaveSystem saveSystem => Part<SaveSystem>();
		public static ActionListManager actionListManager => Part<ActionListManager>();
		public static ActionListAssetManager actionListAssetManager => Part<ActionListAssetManager>();
		public static Dialog dialog => Part<Dialog>();
		public static HotspotHighlightsSwitcher hotspotHighlights => GameEngine.GetComponent<HotspotHighlightsSwitcher>();

		public static SceneSettings sceneSettings => Object.FindObjectOfType<SceneSettings>();
		public static LocalVariables localVariables => Object.FindObjectOfType<LocalVariables>();
		public static MainCamera mainCamera => Object.FindObjectOfType<MainCamera>();
		public static Camera CameraMain => Camera.main;

		static Player _player;

		public static Player player
		{
			get
			{
				if (_player == null)
				{
					_player = Object.FindObjectOfType<Player>();
				}
				return _player;
			}
			set { _player = value; }
		}
	}
}
