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
		Screen.width = 1920;
		Screen.height = 1080;
		typeof(AC.CustomCamera2D).GetField("AspectRatio", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, AC.AspectHelper.Aspect16by9);
		FuryStudios.Platform.Reset();
		PersistentDataHandler.AchievementData = PersistentDataHandler.AchievementData2 = 0;
		Footsteps.assetBundle = null;
		Notebook.m_lNotes.Clear();
		Notebook.m_lPhoneNumbers.Clear();
		LocationHandler.Reset();
		AC.KickStarter.settingsManager.inputMethod = AC.InputMethod.MouseAndKeyboard;
		AC.KickStarter.speechManager.displayForever = false;
		ZoomOnClick.RequestedZoomLevel = 0;
		Input.mousePosition = Vector3.zero;
		AC.CustomCamera2D.NativeResX = 428;
		AC.CustomCamera2D.NativeResY = 240;
		GameObject engine = GameStart.Setup();
		Frames(1);
		return engine;
	}

	// The game's Action that marks a puzzle solved, so a test can see that a list or branch ran.
	public static AC.ActionSetPuzzleFlag Flag(int flag)
	{
		AC.ActionSetPuzzleFlag set = ScriptableObject.CreateInstance<AC.ActionSetPuzzleFlag>();
		set.PuzzleFlag = (ePuzzleFlag)flag;
		return set;
	}

	// An ActionList asset that marks a puzzle solved, for a cutscene whose running a test checks.
	public static AC.ActionListAsset FlagList(ePuzzleFlag flag)
	{
		AC.ActionListAsset asset = ScriptableObject.CreateInstance<AC.ActionListAsset>();
		asset.actions.Add(Flag((int)flag));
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

	// Runs the Actions in an ActionList, as a cutscene of the game does, for a few frames.
	public static AC.ActionList Run(params AC.Action[] actions)
	{
		AC.ActionList list = new GameObject("List").AddComponent<AC.ActionList>();
		list.actions = new System.Collections.Generic.List<AC.Action>(actions);
		list.Interact();
		Frames(5);
		return list;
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

	// The always-shown "HotspotHighlight" menu's canvas with its pool and highlight template, and the render camera.
	public static HotspotHighlightsPool HighlightPool()
	{
		new GameObject("CamRender").AddComponent<Camera>();
		GameObject canvas = new GameObject("HotspotHighlight", typeof(Canvas));
		canvas.AddComponent(typeof(HotspotHighlight).Assembly.GetType("SetupUIRenderCam"));
		new GameObject("Pool").transform.SetParent(canvas.transform);
		HotspotHighlightsPool pool = canvas.AddComponent<HotspotHighlightsPool>();
		GameObject template = new GameObject("Highlight", typeof(RectTransform), typeof(BoxCollider2D), typeof(CanvasGroup), typeof(Canvas));
		template.SetActive(false);
		HotspotHighlight highlight = template.AddComponent<HotspotHighlight>();
		highlight.Text = Child(template, "Text", typeof(UnityEngine.UI.Text), typeof(CanvasGroup), typeof(CanvasFader), typeof(HighlightTextFader)).GetComponent<UnityEngine.UI.Text>();
		highlight.Point = Child(template, "Point", typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
		highlight.Icon = Child(template, "Icon", typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
		template.SetActive(true);
		pool.HotspotHighlightTemplate = template;
		pool.LookAt = new AimIcons { Normal = Sprite("Look"), Select = Sprite("LookSelected") };
		pool.WalkTo = new AimIcons { Normal = Sprite("Walk"), Select = Sprite("WalkSelected") };
		AC.PlayerMenus.GetMenuWithName("HotspotHighlight").LoadUnityUI(canvas.GetComponent<Canvas>());
		return pool;
	}

	public static Sprite Sprite(string name)
	{
		return UnityEngine.Sprite.Create(new Texture2D(8, 8) { name = name }, new Rect(0, 0, 8, 8), Vector2.zero);
	}

	public static GameObject Child(GameObject parent, string name, params System.Type[] types)
	{
		GameObject child = new GameObject(name, types);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	// A hotspot with a box collider and a highlight whose label sits above it.
	public static AC.Hotspot Hotspot(string name, float x, float y)
	{
		AC.Hotspot hotspot = new GameObject(name, typeof(BoxCollider2D)).AddComponent<AC.Hotspot>();
		hotspot.transform.position = new Vector3(x, y, 0f);
		hotspot.highlight = Child(hotspot.gameObject, "Highlight").AddComponent<AC.Highlight>();
		hotspot.highlight.TextPositionTransform = Child(hotspot.gameObject, "Text").transform;
		return hotspot;
	}

	// The InGame menu's bag button and selected-item icon, as the scene holds them, with the InGame menu on.
	public static ToggleInv Bag()
	{
		GameObject canvas = new GameObject("InGame");
		canvas.AddComponent<Canvas>();
		GameObject button = new GameObject("InvButton", typeof(RectTransform));
		button.SetActive(false);
		button.transform.SetParent(canvas.transform);
		ToggleInv bag = button.AddComponent<ToggleInv>();
		bag.thisButton = button.AddComponent<UnityEngine.UI.Button>();
		bag.thisButton.image = button.AddComponent<UnityEngine.UI.Image>();
		button.AddComponent<CanvasGroup>();
		button.AddComponent<AutoAlignAspect>();
		GameObject icon = new GameObject("Icon", typeof(RectTransform));
		icon.transform.SetParent(button.transform);
		icon.AddComponent<UnityEngine.UI.Image>();
		bag.controllerButton = icon.AddComponent<ControllerButtonIcon>();
		bag.controllerButton.ButtonImages = ScriptableObject.CreateInstance<ControllerButtonImages>();
		bag.controllerButton.ButtonImages.ControllerImages = new System.Collections.Generic.List<ButtonImages> { new ButtonImages { ControllerType = "Xbox", AButton = new Sprite() } };
		new GameObject("SceneSettings").AddComponent<AC.SceneSettings>().defaultSound = new GameObject("Sound").AddComponent<AC.Sound>();
		GameObject selected = new GameObject("SelectedInv", typeof(RectTransform));
		selected.transform.SetParent(canvas.transform);
		selected.AddComponent<UnityEngine.UI.Image>();
		selected.AddComponent<UnityEngine.UI.Button>();
		bag.selectedInventory = selected.AddComponent<SelectedInv>();
		bag.selectedInventory.InventoryBagPosition = (RectTransform)button.transform;
		bag.sprBagOpen = new Sprite { name = "open" };
		bag.sprBagClosed = new Sprite { name = "closed" };
		bag.sprBagDisabled = new Sprite { name = "disabled" };
		bag.thisButton.image.sprite = bag.sprBagClosed;
		AC.Menu inGame = AC.PlayerMenus.GetMenuWithName("InGame");
		inGame.LoadUnityUI(canvas.GetComponent<Canvas>());
		button.SetActive(true);
		inGame.TurnOn(false);
		return bag;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.PlayFrame();
		}
	}
}
