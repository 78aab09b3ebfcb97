/*
 * Exercises the forest screen scripts. ElementsRandomizer places trees, patches, mists and beams
 * from a seed held in LocalVariables and opens or shuts the four exits. ProximityToExit and
 * ThermometerTemperature respond to nearness to the target exit, MetalDetector moves its needle
 * toward a buried target, and MedleyAlignment picks a corner. Vars builds the local variables by
 * position, so tests index them by the order of its label list. Forest activates the randomizer
 * only once every field is set. The tests wait a frame, then send methods through an ActionList,
 * as a cutscene would.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ForestTests
{
	static PolygonCollider2D Area(string name, float w, float h, int children)
	{
		PolygonCollider2D area = new GameObject(name).AddComponent<PolygonCollider2D>();
		area.points = new[] { new Vector2(0, 0), new Vector2(w, 0), new Vector2(w, h), new Vector2(0, h) };
		for (int i = 0; i < children; i++)
		{
			GameObject child = new GameObject(name + i);
			child.transform.SetParent(area.transform);
			child.AddComponent<PolygonCollider2D>();
		}
		return area;
	}

	static LocalVariables Vars(bool fires, string enter)
	{
		LocalVariables vars = new GameObject("LocalVariables").AddComponent<LocalVariables>();
		// The list order fixes the indices the tests use: 0 TargetLeaveDirection, 1
		// EnterDirection, 2 IsInEntryScene, 3 FiresActive, 4 LeftPassOutScene, 5
		// RandomizationSeed, 6 PreviousForegroundNumber and 7 PreviousBackgroundNumber.
		foreach (string label in new[] { "TargetLeaveDirection", "EnterDirection", "IsInEntryScene", "FiresActive", "LeftPassOutScene", "RandomizationSeed", "PreviousForegroundNumber", "PreviousBackgroundNumber" })
			vars.localVars.Add(new GVar { label = label });
		vars.localVars[1].TextValue = enter;
		// A single argument sets both IsInEntryScene and FiresActive.
		vars.localVars[2].BooleanValue = fires;
		vars.localVars[3].BooleanValue = fires;
		return vars;
	}

	// A forest screen as the scene holds it: spawn areas with their objects, four exits with fires.
	static ElementsRandomizer Forest()
	{
		SceneSettings settings = new GameObject("SceneSettings").AddComponent<SceneSettings>();
		settings.navMesh = new GameObject("NavMesh").AddComponent<NavigationMesh>();
		GameObject ob = new GameObject("Randomizer");
		ob.SetActive(false);
		ElementsRandomizer forest = ob.AddComponent<ElementsRandomizer>();
		// Each area is a rectangle from the origin. Its children are the pool the randomizer can
		// place: six trees, four patches and three mists.
		forest.ElementSpawnArea = Area("Tree", 30, 20, 6);
		forest.PatchSpawnArea = Area("Patch", 30, 20, 4);
		forest.MistsSpawnArea = Area("Mist", 30, 12, 3);
		forest.BeamParent = new GameObject("Beams");
		for (int i = 0; i < 4; i++)
		{
			GameObject beam = new GameObject("Beam" + i);
			beam.AddComponent<SpriteRenderer>();
			// The four beams alternate between the Left and Up edges.
			beam.AddComponent<LightBeam>().Edge = i % 2 == 0 ? AC_Direction.Left : AC_Direction.Up;
			beam.transform.SetParent(forest.BeamParent.transform);
		}
		forest.ScreenCorner = new GameObject("Corner").transform;
		forest.ScreenCorner.position = new Vector3(-15, 10, 0);
		foreach (string dir in new[] { "West", "East", "North", "South" })
		{
			ForestExit exit = new GameObject(dir).AddComponent<ForestExit>();
			exit.ExitTrigger = new GameObject(dir + "Hotspot").AddComponent<Hotspot>();
			GameObject fire = new GameObject(dir + "Fire");
			fire.transform.SetParent(exit.transform);
			fire.AddComponent<EntryPosition>();
			fire.AddComponent<SpriteRenderer>();
			fire.AddComponent<RandomSpriteProperties>();
			fire.AddComponent<ElementFire>();
			// The field is looked up by name, so every direction must match a WestExit, EastExit,
			// NorthExit or SouthExit field. For any other name GetField returns null and SetValue
			// throws.
			typeof(ElementsRandomizer).GetField(dir + "Exit").SetValue(forest, exit);
		}
		forest.Foreground = new GameObject("Foreground").AddComponent<SpriteRenderer>();
		forest.Background = new GameObject("Background").AddComponent<SpriteRenderer>();
		forest.Paths = new GameObject("Paths").AddComponent<Moveable>();
		forest.Foregrounds = new List<Sprite> { new Sprite { name = "fg0" }, new Sprite { name = "fg1" } };
		forest.Backgrounds = new List<Sprite> { new Sprite { name = "bg0" }, new Sprite { name = "bg1" } };
		forest.BikeCollider = new GameObject("Bike").AddComponent<PolygonCollider2D>();
		// Activating last means the randomizer starts with all its references filled.
		ob.SetActive(true);
		return forest;
	}

	static void Send(GameObject target, params string[] methods)
	{
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		foreach (string method in methods)
		{
			ActionExecuteSendMessage send = ScriptableObject.CreateInstance<ActionExecuteSendMessage>();
			send.ScriptObject = target;
			send.MethodName = method;
			list.actions.Add(send);
		}
		// The ActionList runs the sends in the order given, and one frame lets them finish.
		list.Interact();
		TestGame.Frames(1);
	}

	static List<Vector3> Layout(ElementsRandomizer forest)
	{
		// Inactive children are recorded as zero vectors, so comparing two layouts also compares
		// which elements are shown.
		return forest.ElementSpawnArea.gameObject.GetChildren().Select(e => e.activeSelf ? e.transform.position : Vector3.zero).ToList();
	}

	[Fact]
	public void ScreenIsRandomisedFromItsSeed()
	{
		TestGame.Start();
		LocalVariables vars = Vars(false, "east");
		// The seed is 42 and the previous foreground is 1. The screen then shows fg0, and after
		// moving on, with previous 0, it shows fg1. With only two foregrounds, both results avoid
		// the previous one.
		vars.localVars[5].IntegerValue = 42;
		vars.localVars[6].IntegerValue = 1;
		ElementsRandomizer forest = Forest();
		TestGame.Frames(1);
		// EnterDirection is given in lower case. The chosen target comes back in upper case and is
		// never EAST.
		Send(forest.gameObject, "SetRandomExit", "RandomizeScene");

		string exit = vars.localVars[0].TextValue;
		Assert.Contains(exit, new[] { "NORTH", "SOUTH", "WEST" });
		Assert.Equal("fg0", forest.Foreground.sprite.name);
		List<GameObject> trees = forest.ElementSpawnArea.gameObject.GetChildren().Where(t => t.activeSelf).ToList();
		// Three to five of the six trees are placed. Each one lies inside the area and is at least
		// 2 units from every other, which is a squared distance of 4.
		Assert.InRange(trees.Count, 3, 5);
		foreach (GameObject tree in trees)
		{
			Assert.True(forest.ElementSpawnArea.OverlapPoint(tree.transform.position));
			Assert.All(trees.Where(t => t != tree), t => Assert.True((t.transform.position - tree.transform.position).sqrMagnitude >= 4f));
		}
		// The navmesh gains a hole for each placed tree, plus between two and eight others.
		Assert.InRange(KickStarter.sceneSettings.navMesh.polygonColliderHoles.Count, trees.Count + 2, trees.Count + 8);
		Assert.InRange(forest.BeamParent.GetComponentsInChildren<LightBeam>().Length, 2, 3);
		// Without fires, every exit object stays inactive and its trigger stays on layer 0.
		Assert.All(new[] { forest.WestExit, forest.EastExit, forest.NorthExit, forest.SouthExit }, e =>
		{
			Assert.False(e.gameObject.activeSelf);
			Assert.Equal(0, e.ExitTrigger.gameObject.layer);
		});

		// The same seed gives the same screen; moving on picks a new seed.
		List<Vector3> layout = Layout(forest);
		Send(forest.gameObject, "RandomizeScene");
		Assert.Equal(layout, Layout(forest));
		// MovedToNewScene replaces seed 42 and the shown foreground index 0 becomes the previous
		// one. The next RandomizeScene therefore shows fg1.
		Send(forest.gameObject, "MovedToNewScene", "RandomizeScene");
		Assert.NotEqual(42, vars.localVars[5].IntegerValue);
		Assert.Equal(0, vars.localVars[6].IntegerValue);
		Assert.Equal("fg1", forest.Foreground.sprite.name);
	}

	[Fact]
	public void FiresCloseAllButTheWayInAndTheWayOn()
	{
		TestGame.Start();
		// Entering from NORTH with fires active, the target exit comes out as WEST.
		LocalVariables vars = Vars(true, "NORTH");
		ElementsRandomizer forest = Forest();
		TestGame.Frames(1);
		Send(forest.gameObject, "SetRandomExit", "RandomizeScene");

		Assert.Equal("WEST", vars.localVars[0].TextValue);
		// Skip(1) drops the area's own transform, so this asserts that no mists were placed. No
		// light beams are placed either.
		Assert.Empty(forest.MistsSpawnArea.GetComponentsInChildren<Transform>().Skip(1));
		Assert.Empty(forest.BeamParent.GetComponentsInChildren<LightBeam>());
		Assert.False(forest.WestExit.gameObject.activeSelf);
		Assert.Equal(0, forest.WestExit.ExitTrigger.gameObject.layer);
		// Exits with fires are active and their trigger moves to layer 2, while the WEST target
		// stays open. East's fire is placed within 0.5 of the origin.
		Assert.True(forest.EastExit.gameObject.activeSelf);
		Assert.Equal(2, forest.EastExit.ExitTrigger.gameObject.layer);
		Assert.InRange(forest.EastExit.Fires[0].transform.position.magnitude, 0f, 0.5f);
		// Until Kathy has left the screen where she passed out, the way in stays shut too.
		Assert.True(forest.NorthExit.gameObject.activeSelf);

		// Setting LeftPassOutScene and calling SetEntryPositions clears the NORTH fire and keeps
		// SOUTH shut. It also adds the bike collider as a navmesh hole.
		vars.localVars[4].BooleanValue = true;
		Send(forest.gameObject, "SetEntryPositions");
		Assert.False(forest.NorthExit.gameObject.activeSelf);
		Assert.True(forest.SouthExit.gameObject.activeSelf);
		Assert.Contains(forest.BikeCollider, KickStarter.sceneSettings.navMesh.polygonColliderHoles);
		Assert.Equal(Vector3.zero, forest.SouthExit.Fires[0].transform.position);
	}

	[Fact]
	public void ThermometerRisesNearTheTargetExit()
	{
		TestGame.Start();
		LocalVariables vars = Vars(false, "EAST");
		// The target is north and ForestProgress is 2. The starting offset of -20 is 2 times
		// OffsetPerProgressPoint, which is 10.
		vars.localVars[0].TextValue = "north";
		GlobalVariables.GetVariable("ForestProgress").IntegerValue = 2;
		Transform kathy = new GameObject("Kathy").transform;
		ProximityToExit proximity = new GameObject("Proximity").AddComponent<ProximityToExit>();
		proximity.PlayerPosition = kathy;
		proximity.Exits = new[] { new GameObject("North").transform, new GameObject("West").transform };
		proximity.Exits[0].position = new Vector3(0, 10, 0);
		proximity.Exits[1].position = new Vector3(-10, 0, 0);
		// The exits are at (0, 10) and (-10, 0), and each reacts within 3 units.
		proximity.NorthMaxDistance = proximity.WestMaxDistance = 3;
		GameObject thermoOb = new GameObject("Thermometer");
		thermoOb.SetActive(false);
		ThermometerTemperature thermo = thermoOb.AddComponent<ThermometerTemperature>();
		thermoOb.AddComponent<RectTransform>();
		thermo.OffsetPerProgressPoint = 10;
		thermo.ProgressPerSecond = 1;
		thermoOb.SetActive(true);
		Assert.Equal(-20f, thermoOb.GetComponent<RectTransform>().offsetMax.y);

		// (-9, 0) is 1 unit from the West exit, which is not the target, so global boolean 10
		// stays false. (1, 9) is about 1.41 from North and sets it.
		kathy.position = new Vector3(-9, 0, 0);
		TestGame.Frames(30);
		Assert.False(GlobalVariables.GetBooleanValue(10));
		kathy.position = new Vector3(1, 9, 0);
		TestGame.Frames(30);
		Assert.True(GlobalVariables.GetBooleanValue(10));
		// Near the target the offset moves down gradually: about -25 after 30 frames, then -30
		// after 40 more. That is one progress point below the start, and the offset settles there.
		Assert.InRange(thermoOb.GetComponent<RectTransform>().offsetMax.y, -25.5f, -24.5f);
		TestGame.Frames(40);
		Assert.Equal(-30f, thermoOb.GetComponent<RectTransform>().offsetMax.y);
	}

	[Fact]
	public void MetalDetectorLeadsToTheBuriedObject()
	{
		TestGame.Start();
		GameObject kathy = new GameObject("Kathy");
		kathy.AddComponent<Player>();
		// The player is 3 units right of the target at the origin. After 30 frames the needle
		// reads -3 and the pitch is 0.6.
		kathy.transform.position = new Vector3(3, 0, 0);
		GameObject box = new GameObject("Box");
		GameObject needle = new GameObject("Needle");
		needle.SetActive(false);
		needle.AddComponent<RectTransform>();
		MetalDetector detector = needle.AddComponent<MetalDetector>();
		detector.ObjTarget = box;
		detector.sound = needle.AddComponent<Sound>();
		detector.audioSource = needle.AddComponent<AudioSource>();
		detector.OnReach = TestGame.FlagList((ePuzzleFlag)40);
		needle.SetActive(true);
		TestGame.Frames(30);
		Assert.Equal(-3f, needle.transform.localPosition.x);
		Assert.Equal(0.6f, detector.audioSource.pitch, 3);

		// At 0.6 units the needle has moved only part way and flag 40 is still unsolved. Moving in
		// to 0.3 raises both needle and pitch and runs OnReach.
		kathy.transform.position = new Vector3(0.6f, 0, 0);
		TestGame.Frames(30);
		float x = needle.transform.localPosition.x, pitch = detector.audioSource.pitch;
		Assert.InRange(x, -2.9f, 0f);
		Assert.False(PuzzleFlags.IsSolved(40));

		kathy.transform.position = new Vector3(0.3f, 0, 0);
		TestGame.Frames(10);
		Assert.True(needle.transform.localPosition.x > x);
		Assert.True(detector.audioSource.pitch > pitch);
		Assert.True(PuzzleFlags.IsSolved(40));
	}

	[Fact]
	public void MetalDetectorWithoutItsOwnAudioSourceStillLeads()
	{
		TestGame.Start();
		// The needle carries no AudioSource of its own, yet at 0.3 units it still moves up from -3
		// and OnReach still runs.
		new GameObject("Kathy").AddComponent<Player>().transform.position = new Vector3(0.3f, 0, 0);
		GameObject needle = new GameObject("Needle", typeof(RectTransform));
		needle.SetActive(false);
		MetalDetector detector = needle.AddComponent<MetalDetector>();
		detector.ObjTarget = new GameObject("Box");
		detector.sound = needle.AddComponent<Sound>();
		detector.OnReach = TestGame.FlagList((ePuzzleFlag)40);
		needle.SetActive(true);
		TestGame.Frames(10);
		Assert.True(needle.transform.localPosition.x > -3f);
		Assert.True(PuzzleFlags.IsSolved(40));
	}

	[Fact]
	public void MedleyKeepsClearOfTheWaysInAndOut()
	{
		TestGame.Start();
		LocalVariables vars = Vars(false, "NORTH");
		// With the entry at NORTH and the target at EAST, Align switches UpRight to DownLeft with
		// a zero pivot.
		vars.localVars[0].TextValue = "EAST";
		MedleyAlignment medley = new GameObject("Medley").AddComponent<MedleyAlignment>();
		AutoAlignAspectWithPivot align = medley.gameObject.AddComponent<AutoAlignAspectWithPivot>();
		align.align = AutoAlignAspectWithPivot.Align.AlignUpRight;
		TestGame.Frames(1);
		Send(medley.gameObject, "Align");
		// Setting IsInEntryScene changes the result to DownRight.
		Assert.Equal(AutoAlignAspectWithPivot.Align.AlignDownLeft, align.align);
		Assert.Equal(Vector2.zero, medley.GetComponent<RectTransform>().pivot);
		vars.localVars[2].BooleanValue = true;
		Send(medley.gameObject, "Align");
		Assert.Equal(AutoAlignAspectWithPivot.Align.AlignDownRight, align.align);
	}
}
