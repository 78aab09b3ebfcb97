/*
 * Tests the photo-restoration screen. OpenAdjustments builds it with SlidersDisabled,
 * HasSetSliderRanges and a value, minimum and maximum for each of six sliders. PictureAdjustments
 * turns the slider values into the material's _Puzzle1 to _Puzzle6 floats and runs flag 40's list
 * once every slider is aligned. The zoom test wires ZoomOnClick, a scroll rect and focus points to
 * one ZoomLevel variable, then drives them with pointer events, a Rewired button and a save and
 * load.
 */
using System.Linq;
using AC;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PictureTests
{
	Variables vars;
	Material picture;

	// The photo restoration screen as its scene holds it; its six sliders are the PhotoSlider variables.
	GameObject OpenAdjustments(bool activate = true)
	{
		TestGame.Start();
		new GameObject("EventSystem", typeof(EventSystem), typeof(StandaloneInputModule));
		GameObject screen = new GameObject("ImageAnalysis");
		screen.SetActive(false);
		// Builds 20 names: the two flags, then PhotoSlider1, PhotoSlider1_Min, PhotoSlider1_Max,
		// and so on up to slider 6.
		vars = TestGame.Vars(screen, "SlidersDisabled HasSetSliderRanges " + string.Join(" ", Enumerable.Range(1, 6).Select(i => $"PhotoSlider{i} PhotoSlider{i}_Min PhotoSlider{i}_Max")));
		PictureAdjustments adjustments = screen.AddComponent<PictureAdjustments>();
		adjustments.Variables = vars;
		adjustments.Picture = new GameObject("Photo", typeof(Image)).GetComponent<Image>();
		adjustments.Picture.material = picture = new Material();
		adjustments.ALToRun = TestGame.FlagList((ePuzzleFlag)40);
		// Passing false lets a test set variables before start-up code runs.
		if (activate) screen.SetActive(true);
		TestGame.Frames(2);
		return screen;
	}

	GVar Slider(int i) => vars.GetVariable($"PhotoSlider{i}");

	[Fact]
	public void AligningAllSlidersRestoresThePhoto()
	{
		OpenAdjustments();
		for (int i = 1; i <= 6; i++)
		{
			// Each slider starts inside its own range, and every _Puzzle float starts above 0.
			Assert.InRange(Slider(i).IntegerValue, vars.GetVariable($"PhotoSlider{i}_Min").IntegerValue, vars.GetVariable($"PhotoSlider{i}_Max").IntegerValue);
			Assert.True(picture.GetFloat($"_Puzzle{i}") > 0);
			Slider(i).IntegerValue = i == 6 ? 5 : 1;
		}
		TestGame.Frames(2);
		// At value 5, slider 6 gives 0.2 while slider 1 at value 1 gives 0, and the photo is not
		// yet restored.
		Assert.Equal(0.2f, picture.GetFloat("_Puzzle6"));
		Assert.Equal(0f, picture.GetFloat("_Puzzle1"));
		Assert.False(PuzzleFlags.IsSolved(40));

		// Slider 6 at -1 brings its float to 0 and completes the puzzle.
		Slider(6).IntegerValue = -1;
		TestGame.Frames(3);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.Equal(0f, picture.GetFloat("_Puzzle6"));
	}

	[Fact]
	public void KeptRangesAndAPrintedPhotoDoNotRunTheCutsceneAgain()
	{
		GameObject screen = OpenAdjustments(false);
		// With ranges already set, activation keeps slider 3 at 9, which gives 0.4.
		vars.GetVariable("HasSetSliderRanges").BooleanValue = true;
		Slider(3).IntegerValue = 9;
		// With this flag already solved, completing or disabling the sliders must not run flag
		// 40's list.
		PuzzleFlags.SetSolved("Printed Lights");
		screen.SetActive(true);
		TestGame.Frames(2);
		Assert.Equal(9, Slider(3).IntegerValue);
		Assert.Equal(0.4f, picture.GetFloat("_Puzzle3"));

		// Disabled sliders zero their floats.
		vars.GetVariable("SlidersDisabled").BooleanValue = true;
		TestGame.Frames(2);
		Assert.Equal(0f, picture.GetFloat("_Puzzle3"));
		Assert.False(PuzzleFlags.IsSolved(40));
	}

	[Fact]
	public void ClicksAndTheZoomButtonCycleTheZoomAndFindFocusPoints()
	{
		TestGame.Start();
		new GameObject("CamMain", typeof(Camera));
		GameObject screen = new GameObject("ImageAnalysis");
		screen.SetActive(false);
		vars = TestGame.Vars(screen, "ZoomLevel");
		RectTransform content = new GameObject("Content", typeof(RectTransform)).GetComponent<RectTransform>();
		RectTransform photo = new GameObject("Photo", typeof(RectTransform)).GetComponent<RectTransform>();
		photo.SetParent(content, false);
		photo.sizeDelta = new Vector2(100, 50);
		RectTransform cursor = new GameObject("Cursor", typeof(RectTransform)).GetComponent<RectTransform>();
		new GameObject("UICursor").AddComponent<UnityUICursor>().cursorRect = cursor;
		// The click lands at x 10, which decides where the zoom centres.
		Input.mousePosition = new Vector3(10, 0, 0);
		ZoomOnClick zoom = screen.AddComponent<ZoomOnClick>();
		zoom.Content = content;
		zoom.Variables = vars;
		zoom.AudioSource = screen.AddComponent<Sound>();
		zoom.ZoomInSound = AudioClip.Create("In", 100, 1, 1000, false);
		zoom.ZoomOutSound = AudioClip.Create("Out", 100, 1, 1000, false);
		CustomScrollRect scroll = screen.AddComponent<CustomScrollRect>();
		screen.AddComponent<DisableControllerScrolling>();
		PicturePointsFocused points = screen.AddComponent<PicturePointsFocused>();
		RectTransform detail = new GameObject("Detail", typeof(RectTransform)).GetComponent<RectTransform>();
		detail.sizeDelta = new Vector2(2, 2);
		points.FocusRects = new[] { new FocusRect { Rect = detail, ZoomLevel = 1, OnFocused = screen.AddComponent<CallAL>() } };
		points.FocusRects[0].OnFocused.ALToRun = TestGame.FlagList((ePuzzleFlag)40);
		points.OnNothingFocused = screen.AddComponent<CallAL>();
		points.OnNothingFocused.ALToRun = TestGame.FlagList((ePuzzleFlag)41);
		screen.SetActive(true);
		TestGame.Frames(1);

		// A click zooms to level 1: the photo grows from 100 to 196 wide, the content shifts to
		// -19.6, the zoom-in sound plays and the photo's cursor becomes 13.
		zoom.OnPointerUp(new PointerEventData(EventSystem.current));
		TestGame.Frames(30);
		Assert.Equal(1, vars.GetVariable("ZoomLevel").IntegerValue);
		Assert.Equal(196f, photo.sizeDelta.x, 3);
		Assert.Equal(-19.6f, content.position.x, 3);
		Assert.Equal(zoom.ZoomInSound, zoom.AudioSource.CurrentClip);
		Assert.Equal(13, ((MenuButton)PlayerMenus.GetElementWithName("ImageAnalysis", "Photo")).cursorID);
		// At zoom 1 the detail rect counts as focused and runs flag 40's list.
		points.CallFocused();
		TestGame.Frames(3);
		Assert.True(PuzzleFlags.IsSolved(40));

		PlayerMenus.GetElementWithName("ImageAnalysis", "Modal").IsVisible = false;
		// With the modal hidden, the zoom button goes to level 2, cursor 14, and turns on gamepad
		// free scrolling.
		ReInput.players.GetPlayer(0).SetButton("ImageAnalysisZoom", true);
		TestGame.Frames(30);
		ReInput.players.GetPlayer(0).SetButton("ImageAnalysisZoom", false);
		Assert.Equal(2, vars.GetVariable("ZoomLevel").IntegerValue);
		Assert.Equal(14, ((MenuButton)PlayerMenus.GetElementWithName("ImageAnalysis", "Photo")).cursorID);
		Assert.True(scroll.GamepadFreeScrolling);

		PlayerMenus.GetElementWithName("ImageAnalysis", "Modal").IsVisible = true;
		ReInput.players.GetPlayer(0).SetButton("ImageAnalysisZoom", true);
		// A click that ends a drag, with the modal shown, keeps level 2 and turns free scrolling
		// off.
		zoom.OnBeginDrag(null);
		zoom.OnPointerUp(null);
		TestGame.Frames(2);
		Assert.Equal(2, vars.GetVariable("ZoomLevel").IntegerValue);
		Assert.False(scroll.GamepadFreeScrolling);
		ReInput.players.GetPlayer(0).SetButton("ImageAnalysisZoom", false);

		zoom.OnEndDrag(null);
		// After the drag ends, a click goes from level 2 back to 0, restoring size and position
		// and playing the zoom-out sound.
		zoom.OnPointerUp(null);
		TestGame.Frames(30);
		Assert.Equal(0, vars.GetVariable("ZoomLevel").IntegerValue);
		Assert.Equal(100f, photo.sizeDelta.x, 3);
		Assert.Equal(0f, content.position.x, 3);
		Assert.Equal(zoom.ZoomOutSound, zoom.AudioSource.CurrentClip);
		// At level 0 nothing is focused, so flag 41's list runs.
		points.CallFocused();
		TestGame.Frames(3);
		Assert.True(PuzzleFlags.IsSolved(41));

		// A load puts the zoomed and dragged picture back to scale 1 in the centre.
		zoom.OnPointerUp(null);
		TestGame.Frames(30);
		content.position = new Vector3(-40, 10, 0);
		Notebook.GetInstance().enabled = false; // its menu's canvas is not part of this scene
		SaveSystem.SaveNewGame(false, "", null);
		SaveSystem.LoadGame(0);
		TestGame.Frames(2);
		Assert.Equal(100f, photo.sizeDelta.x, 3);
		Assert.Equal(Vector3.zero, content.position);
	}
}
