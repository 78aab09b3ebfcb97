/*
 * Checks hotspot labels. Holding the Rewired FlashHotspots button fills HotspotHighlightsPool with
 * a label for each hotspot that is on. Menus that hide room highlights, and pausing, clear those
 * labels. HighlightTextFader copes with instant shows and hides. HotspotAutoLayout merges equal
 * nearby labels and spaces out overlapping ones. Shown counts only active labels under the pool,
 * so labels that have faded out and been deactivated drop out of the count.
 */
using System.Linq;
using AC;
using Rewired;
using UnityEngine;
using Xunit;

public class HotspotOverlayTests
{
	/// <summary>
	/// GetComponentsInChildren without includeInactive skips inactive objects.
	/// </summary>
	static HotspotHighlight[] Shown(HotspotHighlightsPool pool) => pool.GetComponentsInChildren<HotspotHighlight>();

	[Fact]
	public void HoldingFlashHotspotsLabelsEveryHotspotThatIsOn()
	{
		TestGame.Start();
		HotspotHighlightsPool pool = TestGame.HighlightPool();
		TestGame.Hotspot("Door", -2f, 0f);
		TestGame.Hotspot("Lamp", 2f, 1f);
		// A hotspot that is turned off gets no label.
		TestGame.Hotspot("Hidden", 0f, 0f).TurnOff();
		TestGame.Frames(1);

		ReInput.players.GetPlayer(0).SetButton("FlashHotspots", true);
		TestGame.Frames(2);

		Assert.Equal(new[] { "Door", "Lamp" }, Shown(pool).Select(h => h.Text.text).OrderBy(t => t));
		// Two frames after the press, both labels are fully faded in.
		Assert.All(Shown(pool), h => Assert.Equal(1f, h.Text.GetComponent<CanvasGroup>().alpha));

		ReInput.players.GetPlayer(0).SetButton("FlashHotspots", false);
		// After release, 30 frames let the labels fade and leave the pool.
		TestGame.Frames(30);

		Assert.Empty(Shown(pool));
	}

	[Fact]
	public void MenusThatHideRoomHighlightsAndPausingClearTheLabels()
	{
		TestGame.Start();
		HotspotHighlightsPool pool = TestGame.HighlightPool();
		TestGame.Hotspot("Door", -2f, 0f);
		TestGame.Hotspot("Lamp", 2f, 1f);
		Menu map = PlayerMenus.GetMenuWithName("Locations");
		// The Locations menu hides the labels when it opens, even while the button is still held.
		map.hidesRoomHotspotHighlights = true;
		ReInput.players.GetPlayer(0).SetButton("FlashHotspots", true);
		TestGame.Frames(2);
		Assert.Equal(2, Shown(pool).Length);

		map.TurnOn(false);
		TestGame.Frames(30);
		Assert.Empty(Shown(pool));
		map.TurnOff(false);
		TestGame.Frames(2);
		Assert.Equal(2, Shown(pool).Length);

		// Pausing clears the labels while the button is held.
		KickStarter.stateHandler.gameState = GameState.Paused;
		TestGame.Frames(2);
		Assert.Empty(Shown(pool));
	}

	[Fact]
	public void ALabelShownOrHiddenAtOnceStillFadesOnTheNextRequest()
	{
		TestGame.Start();
		GameObject text = new GameObject("Text", typeof(CanvasGroup), typeof(CanvasFader));
		HighlightTextFader fader = text.AddComponent<HighlightTextFader>();
		fader.fadeInTime = fader.fadeOutTime = 0.2f;
		CanvasGroup group = text.GetComponent<CanvasGroup>();
		fader.SetVisible(true);
		// A show followed at once by an immediate hide ends at alpha 0.
		fader.SetVisible(false, true);
		TestGame.Frames(30);
		Assert.Equal(0f, group.alpha);

		fader.SetVisible(true, true, true);
		TestGame.Frames(30);
		fader.SetVisible(false);
		// A normal hide followed straight away by an immediate show still ends fully visible.
		fader.SetVisible(true, true, true);
		TestGame.Frames(30);
		Assert.Equal(1f, group.alpha);

		// As a highlight without an icon switches its fader off and then gets an icon.
		fader.enabled = false;
		// A show requested while the fader is disabled must not stop the later show from reaching
		// alpha 1.
		fader.SetVisible(true);
		fader.enabled = true;
		fader.SetVisible(true, true, true);
		TestGame.Frames(30);
		Assert.Equal(1f, group.alpha);
	}

	[Fact]
	public void DeselectingAnItemBeforeTheHighlightCanvasExistsRaisesNoError()
	{
		TestGame.Start();
		KickStarter.runtimeInventory.Add(0, 1, true);
		TestGame.Frames(1);
		// Console output is captured only around the deselection and restored before the
		// assertion.
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		KickStarter.runtimeInventory.SetNull();
		TestGame.Frames(2);
		System.Console.SetOut(console);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void AutoLayoutGroupsNearbyEqualLabelsAndSpacesOverlappingOnes()
	{
		TestGame.Start();
		GameObject layout = new GameObject("Layout");
		layout.transform.localScale = Vector3.one / HotspotAutoLayout.CanvasScaling;
		GameObject texts = TestGame.Child(layout, "Texts"), points = TestGame.Child(layout, "Points"), lines = TestGame.Child(layout, "Lines");
		for (int i = 0; i < 5; i++)
		{
			// There are five text slots on the HotspotHighlight layer with colliders, and the
			// final check counts overlaps on that layer.
			TestGame.Child(texts, "Text", typeof(UnityEngine.UI.Text), typeof(BoxCollider2D)).layer = LayerMask.NameToLayer("HotspotHighlight");
			TestGame.Child(points, "Point", typeof(UnityEngine.UI.Image));
			TestGame.Child(lines, "Line", typeof(UnityEngine.UI.Image));
		}
		// The two Rock hotspots are 1 unit apart and end up sharing a label. Tree, Bush and Fern
		// are only 0.1 apart but have different names, so each keeps its own label.
		TestGame.Hotspot("Rock", 0f, 0f);
		TestGame.Hotspot("Rock", 1f, 0f);
		TestGame.Hotspot("Tree", 5f, 0f);
		TestGame.Hotspot("Bush", 5.1f, 0f);
		TestGame.Hotspot("Fern", 5.2f, 0f);
		HotspotAutoLayout auto = layout.AddComponent<HotspotAutoLayout>();
		auto.Texts = texts.transform;
		auto.Points = points.transform;
		auto.Lines = lines.transform;
		// The curve falls from 1 at 0 to 0 at 1.
		auto.TextOffsetDistanceAffect = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
		// 200 frames give the layout time to settle.
		TestGame.Frames(200);

		BoxCollider2D[] labels = texts.GetComponentsInChildren<BoxCollider2D>();
		Assert.Equal(new[] { "Bush", "Fern", "Rock", "Tree" }, labels.Select(c => c.GetComponent<UnityEngine.UI.Text>().text).OrderBy(t => t));
		// Five point images remain, one per hotspot, although the Rock labels merged.
		Assert.Equal(5, points.GetComponentsInChildren<UnityEngine.UI.Image>().Length);
		ContactFilter2D filter = new ContactFilter2D();
		filter.SetLayerMask(LayerMask.GetMask("HotspotHighlight"));
		// No label's collider overlaps another on the HotspotHighlight layer.
		Assert.All(labels, c => Assert.Equal(0, c.OverlapCollider(filter, new Collider2D[5])));
	}
}
