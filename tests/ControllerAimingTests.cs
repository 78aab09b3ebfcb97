/*
 * Exercises controller play: stick aiming at hotspots with the arrow and highlights, hotspot
 * priority against distance, and walking around nav-mesh holes through
 * ControllerNavigationValidator. Setup builds the ControllerAim menu canvas, a scene nav mesh, a
 * player whose DetectHotspots is kept in the detector field, and the ControllerAiming component.
 * The Hotspot helper then adds hotspots straight to that detector, each with a use list that sets
 * one puzzle flag. Input goes through Rewired player 0, whose axes and buttons are set and then
 * read over the following frames. The last two tests call the validator directly on a 20 by 20 nav
 * mesh with a 2 by 2 hole.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControllerAimingTests
{
	/// <summary>
	/// These fields are filled by Setup, which every aiming test calls first. The validator tests
	/// don't call Setup and don't use them.
	/// </summary>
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
		// The arrow gets 36 sprites, named Arrow0 to Arrow35, and a stick pushed fully right is
		// asserted to show Arrow9.
		for (int i = 0; i < 36; i++) aim.ArrowRotation.rotationSprites.Add(TestGame.Sprite("Arrow" + i));
		aim.DeadzonePoint = TestGame.Child(canvas, "Deadzone").transform;
		// The deadzone point sits 20 units above the canvas origin.
		aim.DeadzonePoint.localPosition = new Vector3(0f, 20f, 0f);
		PlayerMenus.GetMenuWithName("ControllerAim").LoadUnityUI(canvas.GetComponent<Canvas>());
		new GameObject("SceneSettings").AddComponent<SceneSettings>().navMesh = new GameObject("NavMesh").AddComponent<NavigationMesh>();
		AC.Player player = new GameObject("Player").AddComponent<AC.Player>();
		detector = player.hotspotDetector = player.gameObject.AddComponent<DetectHotspots>();
		new GameObject("Aiming").AddComponent<ControllerAiming>();
	}

	Hotspot Hotspot(string name, float x, float y, int flag)
	{
		Hotspot hotspot = TestGame.Hotspot(name, x, y);
		ActionList use = new GameObject(name + "Use").AddComponent<ActionList>();
		use.actions = new List<AC.Action> { TestGame.Flag(flag) };
		hotspot.useButtons.Add(new HotspotButton { interaction = use });
		// Adding the hotspot directly to the detector's list puts it in range without needing any
		// collider overlap.
		detector.detected.Add(hotspot);
		return hotspot;
	}

	static Rewired.Player Pad => ReInput.players.GetPlayer(0);

	[Fact]
	public void StickAimsAtTheHotspotInItsDirectionAndTheButtonUsesIt()
	{
		Setup();
		Hotspot("Door", 0f, 3f, 1);
		// The door is straight above the player and the lamp straight to the right. The stick
		// pushed right picks the lamp, whose highlight canvas gets override sorting, and
		// InteractionA then uses it, setting flag 2 but not flag 1.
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
		// With a priority weight of 2, the prioritized door at distance 2 beats the lamp at 1.8,
		// so flag 1 is set and flag 2 is not.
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
		// The bag lies 0.5 to the right of the player, in the direction the stick points, and its
		// flag 3 is asserted to stay unset.
		Hotspot("Bag", 0.5f, 0f, 3);
		Pad.SetAxis("CursorHorizontal", 1f, ControllerType.Joystick);
		TestGame.Frames(3);
		Pad.SetButton("InteractionA", true, ControllerType.Joystick);
		TestGame.Frames(3);
		Assert.False(PuzzleFlags.IsSolved(3));
	}
	static PolygonCollider2D Hole(NavigationMesh navMesh, params Vector2[] points)
	{
		PolygonCollider2D hole = new GameObject("Hole").AddComponent<PolygonCollider2D>();
		hole.points = points;
		navMesh.AddHole(hole);
		return hole;
	}

	[Fact]
	public void TheMovementStickWalksThePlayerUpToAHoleInTheGround()
	{
		Setup();
		// The hole spans x 2 to 4 and y −1 to 1, so a player walking right along y 0 is asserted
		// to stop exactly at x 2.
		Hole(KickStarter.sceneSettings.navMesh, new Vector2(2, -1), new Vector2(2, 1), new Vector2(4, 1), new Vector2(4, -1));
		Pad.SetAxis("Horizontal", 1f, ControllerType.Joystick);
		TestGame.Frames(150);
		Assert.Equal(new Vector3(2f, 0f), KickStarter.player.transform.position);
	}

	[Fact]
	public void AMoveIntoAHoleStopsAtTheEdgeItCrossesSlidingUpToTheCorner()
	{
		TestGame.Start();
		NavigationMesh navMesh = new GameObject("SceneSettings").AddComponent<SceneSettings>().navMesh = new GameObject("NavMesh").AddComponent<NavigationMesh>();
		navMesh.gameObject.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-10, -10), new Vector2(10, -10), new Vector2(10, 10), new Vector2(-10, 10) };
		Hole(navMesh, new Vector2(0, 0), new Vector2(0, 2), new Vector2(2, 2), new Vector2(2, 0));

		// The move from (−0.5, 1) to (0.5, 1.2) crosses the hole's left edge at x 0. The result
		// stays on that edge and slides up it to y ≈ 1.139.
		Vector3 slid = ControllerNavigationValidator.GetValidNavMeshPosition(new Vector3(-0.5f, 1f), new Vector3(0.5f, 1.2f));
		Assert.Equal(0f, slid.x, 3);
		Assert.Equal(1.139f, slid.y, 3);
		// Here the target lies just below the hole's top edge, and the result is taken to the
		// corner height of y 2.
		Vector3 corner = ControllerNavigationValidator.GetValidNavMeshPosition(new Vector3(-0.5f, 1.7f), new Vector3(0.1f, 1.99f));
		Assert.Equal(2f, corner.y, 3);
		// A move from (−2, 1) that would pass through the whole hole is asserted to return its
		// start unchanged.
		Assert.Equal(new Vector3(-2f, 1f), ControllerNavigationValidator.GetValidNavMeshPosition(new Vector3(-2f, 1f), new Vector3(0.5f, 1f)));
	}

	[Fact]
	public void AnAdditiveHoleTakesTheTargetAndOutsideHolesItGoesToTheNavMesh()
	{
		TestGame.Start();
		NavigationMesh navMesh = new GameObject("SceneSettings").AddComponent<SceneSettings>().navMesh = new GameObject("NavMesh").AddComponent<NavigationMesh>();
		navMesh.gameObject.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-10, -10), new Vector2(10, -10), new Vector2(10, 10), new Vector2(-10, 10) };
		Hole(navMesh, new Vector2(0, 0), new Vector2(0, 2), new Vector2(2, 2), new Vector2(2, 0));
		// The additive hole covers the right half of the first hole, x 1 to 2. A target inside it,
		// such as (1.5, 1), is accepted as is.
		Hole(navMesh, new Vector2(1, 0), new Vector2(1, 2), new Vector2(2, 2), new Vector2(2, 0)).gameObject.AddComponent<AdditiveHole>();
		navMesh.polygonColliderHoles.Add(null); // an emptied slot

		Assert.Equal(new Vector3(1.5f, 1f), ControllerNavigationValidator.GetValidNavMeshPosition(new Vector3(0.9f, 1f), new Vector3(1.5f, 1f)));
		// A target outside the nav mesh at x 12 is brought back to the mesh edge at x 10, and a
		// target in open mesh at (5, 3) is returned unchanged.
		Assert.Equal(new Vector3(10f, 3f), ControllerNavigationValidator.GetValidNavMeshPosition(new Vector3(9f, 3f), new Vector3(12f, 3f)));
		Assert.Equal(new Vector3(5f, 3f), ControllerNavigationValidator.GetValidNavMeshPosition(new Vector3(4f, 3f), new Vector3(5f, 3f)));
	}
}
