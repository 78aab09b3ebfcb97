using System.Collections.Generic;
using System.Linq;
using AC;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControllerAimingTests
{
	HotspotHighlightsPool pool;
	Image arrow;
	DetectHotspots detector;

	// The controller aim menu's canvas, a scene with a nav mesh, the player and the aiming component.
	void Setup()
	{
		TestGame.Start();
		pool = TestGame.HighlightPool();
		GameObject canvas = new GameObject("ControllerAim", typeof(Canvas));
		AimComponents aim = canvas.AddComponent<AimComponents>();
		aim.AimParent = TestGame.Child(canvas, "AimParent");
		aim.Text = TestGame.Child(canvas, "Text", typeof(Text)).GetComponent<Text>();
		arrow = TestGame.Child(aim.AimParent, "Arrow", typeof(Image)).GetComponent<Image>();
		aim.ArrowRotation = arrow.gameObject.AddComponent<ArrowRotation>();
		for (int i = 0; i < 36; i++) aim.ArrowRotation.rotationSprites.Add(TestGame.Sprite("Arrow" + i));
		aim.DeadzonePoint = TestGame.Child(canvas, "Deadzone").transform;
		aim.DeadzonePoint.localPosition = new Vector3(0f, 20f, 0f);
		Menu menu = PlayerMenus.GetMenuWithName("ControllerAim");
		menu.LoadUnityUI(canvas.GetComponent<Canvas>());
		menu.TurnOn(false);
		new GameObject("SceneSettings").AddComponent<SceneSettings>().navMesh = new GameObject("NavMesh").AddComponent<NavigationMesh>();
		AC.Player player = new GameObject("Player").AddComponent<AC.Player>();
		detector = player.hotspotDetector = player.gameObject.AddComponent<DetectHotspots>();
		new GameObject("Aiming").AddComponent<ControllerAiming>();
	}

	Hotspot Hotspot(string name, float x, float y, int flag)
	{
		Hotspot hotspot = TestGame.Hotspot(name, x, y);
		ActionSetPuzzleFlag set = ScriptableObject.CreateInstance<ActionSetPuzzleFlag>();
		set.PuzzleFlag = (ePuzzleFlag)flag;
		ActionList use = new GameObject(name + "Use").AddComponent<ActionList>();
		use.actions = new List<AC.Action> { set };
		hotspot.useButtons.Add(new HotspotButton { interaction = use });
		detector.detected.Add(hotspot);
		return hotspot;
	}

	static Rewired.Player Pad => ReInput.players.GetPlayer(0);

	[Fact]
	public void StickAimsAtTheHotspotInItsDirectionAndTheButtonUsesIt()
	{
		Setup();
		Hotspot("Door", 0f, 3f, 1);
		Hotspot("Lamp", 3f, 0f, 2);
		Pad.SetAxis("CursorHorizontal", 1f, ControllerType.Joystick);
		TestGame.Frames(40);

		Assert.Equal(InputMethod.KeyboardOrController, KickStarter.settingsManager.inputMethod);
		Assert.True(PlayerMenus.IsMenuEnabled("ControllerAim"));
		Assert.Equal("Arrow9", arrow.sprite.name);
		HotspotHighlight lamp = pool.GetComponentsInChildren<HotspotHighlight>().Single(h => h.Text.text == "Lamp");
		Assert.True(lamp.GetComponent<Canvas>().overrideSorting);

		Pad.SetButton("InteractionA", true, ControllerType.Joystick);
		TestGame.Frames(3);

		Assert.True(PuzzleFlags.IsSolved(2));
		Assert.False(PuzzleFlags.IsSolved(1));
	}

	[Fact]
	public void WithoutStickThePrioritizedHotspotWinsAndTheDeadzoneIsNeverAimedAt()
	{
		Setup();
		Object.FindObjectOfType<ControllerAiming>().PriorityWeight = 2f;
		Hotspot door = Hotspot("Door", 0f, 2f, 1);
		Hotspot("Lamp", 0f, -1.8f, 2);
		ActionPrioritizeHotspot prioritize = ScriptableObject.CreateInstance<ActionPrioritizeHotspot>();
		prioritize.hotspot = door;
		prioritize.prioritize = true;
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		list.actions = new List<AC.Action> { prioritize };
		list.Interact();
		Pad.SetButton("Action", true, ControllerType.Joystick);
		TestGame.Frames(3);
		Pad.SetButton("InteractionA", true, ControllerType.Joystick);
		TestGame.Frames(3);
		Assert.True(PuzzleFlags.IsSolved(1));
		Assert.False(PuzzleFlags.IsSolved(2));

		Pad.SetButton("InteractionA", false, ControllerType.Joystick);
		Hotspot("Bag", 0.5f, 0f, 3);
		Pad.SetAxis("CursorHorizontal", 1f, ControllerType.Joystick);
		TestGame.Frames(3);
		Pad.SetButton("InteractionA", true, ControllerType.Joystick);
		TestGame.Frames(3);
		Assert.False(PuzzleFlags.IsSolved(3));
	}
}
