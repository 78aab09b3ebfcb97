/*
 * Drives the camera rig through screen-size changes and checks what follows from them: the
 * pixel-perfect reference width, the horizontal camera limits, aspect-aligned menu positions,
 * aspect-based action list branches, canvas cameras and scale factors, and the camera snapping to
 * a teleported player. Each test calls TestGame.Start first, builds its objects, then advances
 * frames with TestGame.Frames before asserting, because the components react on frame updates
 * rather than at once. Screen.width and Screen.height are set directly, and a later change to them
 * takes effect only after further frames.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.U2D;
using Xunit;

public class CameraTests
{
	// The scene's camera rig: the render camera, a 600 px wide background and the game camera.
	static CustomCamera2D Rig(int backgroundWidth)
	{
		// The render camera's texture is 428 by 240, and the pixel-perfect reference width on a
		// 16:9 screen is asserted to equal that 428.
		new GameObject("CamRender").AddComponent<Camera>().targetTexture = new RenderTexture(428, 240, 0);
		SpriteRenderer bg = new GameObject("SprBackground").AddComponent<SpriteRenderer>();
		bg.sprite = Sprite.Create(new Texture2D(backgroundWidth, 240), new Rect(0, 0, backgroundWidth, 240), Vector2.zero, 1);
		GameObject cam = new GameObject("CamMain") { tag = "MainCamera" };
		PixelPerfectCamera pp = cam.AddComponent<PixelPerfectCamera>();
		pp.assetsPPU = 1;
		// With 240 reference rows and one pixel per unit, a 1024 by 768 screen gives 240 × 4 / 3 =
		// 320 columns, which the narrow-screen test asserts.
		pp.refResolutionY = 240;
		return cam.AddComponent<CustomCamera2D>();
	}

	static RectTransform Element(float x)
	{
		RectTransform rect = (RectTransform)new GameObject("Element", typeof(RectTransform)).transform;
		rect.anchoredPosition = new Vector2(x, 5);
		return rect;
	}

	[Fact]
	public void NarrowScreenShrinksTheViewAndMovesTheMenus()
	{
		TestGame.Start();
		Screen.width = 1024;
		Screen.height = 768;
		CustomCamera2D cam = Rig(600);
		// The elements start at known x values so their shifts can be read off. On the 4:3 screen
		// the view loses (428 − 320) / 2 = 54 on each side, so the left-aligned menu goes from 10
		// to 64 and the right-aligned one from 10 to −44.
		RectTransform left = Element(10), right = Element(10), hud = Element(3);
		left.gameObject.AddComponent<AutoAlignAspect>();
		right.gameObject.AddComponent<AutoAlignAspect>().m_Align = AutoAlignAspect.Align.AlignUpRight;
		// The HUD stays inactive while its AspectHandler fields are filled in and is activated
		// only afterwards, so the handler starts with its rect transform, threshold and offset
		// already set.
		hud.gameObject.SetActive(false);
		AspectHandler handler = hud.gameObject.AddComponent<AspectHandler>();
		handler.rectTransform = hud;
		// 1024 / 768 ≈ 1.33 is below the 1.5 threshold, so the HUD gets the 20 offset. 1920 / 1080
		// ≈ 1.78 is above it, and its x is asserted back at 0.
		handler.AspectThreshold = 1.5f;
		handler.XOffset = 20;
		hud.gameObject.SetActive(true);

		ActionAspectSwitch check = ScriptableObject.CreateInstance<ActionAspectSwitch>();
		// Endings 0 and 2 are replaced after the six are added. Ending 0 skips to action 2 (flag
		// 40 only), and ending 2 skips to action 1 (flag 41, then flag 40). Flag 40 set with flag
		// 41 unset shows that ending 0 was taken on the 4:3 screen.
		for (int i = 0; i < 6; i++) check.endings.Add(new ActionEnd(true));
		check.endings[0] = new ActionEnd { resultAction = ResultAction.Skip, skipAction = 2 };
		check.endings[2] = new ActionEnd { resultAction = ResultAction.Skip, skipAction = 1 };
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		list.actions = new List<AC.Action> { check, TestGame.Flag(41), TestGame.Flag(40) };
		TestGame.Frames(2);
		list.Interact();
		TestGame.Frames(3);

		Assert.Equal(320, cam.GetComponent<PixelPerfectCamera>().refResolutionX);
		// The limits span the background width minus the view width. That is 54 − (−226) = 280 =
		// 600 − 320 here, and 0 − (−172) = 172 = 600 − 428 on 16:9, so each end moves out by the
		// same 54 the menus move.
		Assert.Equal(new Vector2(-226, 54), cam.constrainHorizontal);
		Assert.True(cam.limitHorizontal);
		Assert.Equal(new Vector2(64, 5), left.anchoredPosition);
		Assert.Equal(-44, right.anchoredPosition.x);
		Assert.Equal(new Vector2(20, 5), hud.anchoredPosition);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.False(PuzzleFlags.IsSolved(41));

		Screen.width = 1920;
		Screen.height = 1080;
		TestGame.Frames(2);

		Assert.Equal(428, cam.GetComponent<PixelPerfectCamera>().refResolutionX);
		Assert.Equal(new Vector2(-172, 0), cam.constrainHorizontal);
		Assert.Equal(10, left.anchoredPosition.x);
		Assert.Equal(10, right.anchoredPosition.x);
		Assert.Equal(0, hud.anchoredPosition.x);
	}

	[Fact]
	public void AMenuOpenedInTheEditorKeepsItsPlace()
	{
		TestGame.Start();
		Screen.width = 1024;
		Screen.height = 768;
		Rig(600);
		TestGame.Frames(2);
		RectTransform menu = Element(10);
		// Application.isPlaying is off only while the component is added and one frame runs. The
		// finally block restores it, so a failing step cannot leave later tests outside play mode.
		// The menu is asserted unmoved at 10 then, and at 64 after one frame back in play mode.
		Application.isPlaying = false;
		try
		{
			menu.gameObject.AddComponent<AutoAlignAspect>();
			TestGame.Frames(1);
		}
		finally
		{
			Application.isPlaying = true;
		}
		Assert.Equal(10, menu.anchoredPosition.x);
		TestGame.Frames(1);
		Assert.Equal(64, menu.anchoredPosition.x);
	}

	[Fact]
	public void CanvasesAndTravelMapFollowTheSceneCameras()
	{
		TestGame.Start();
		Screen.width = 1024;
		Screen.height = 768;
		new GameObject("CamScroll").AddComponent<Camera>().targetTexture = new RenderTexture(428, 240, 0);
		CustomCamera2D cam = Rig(600);
		GameObject target = new GameObject("Target");
		GameObject map = new GameObject("Map");
		map.SetActive(false);
		map.AddComponent<TravelScreenCamHandler>().dummyCamTarget = target;
		map.SetActive(true);

		GameObject ui = new GameObject("UI", typeof(RectTransform));
		// The component type is looked up by name in the Game assembly at run time rather than
		// referenced directly.
		ui.AddComponent(System.Type.GetType("SetupUIRenderCam, Game"));
		ui.AddComponent<CustomCanvasScaler>().uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize;
		((RectTransform)ui.transform).sizeDelta = new Vector2(300, 50);
		RectTransform frame = (RectTransform)new GameObject("Frame", typeof(RectTransform)).transform;
		frame.SetParent(ui.transform, false);
		frame.gameObject.AddComponent<UnityEngine.UI.SizeElementToMainCamera>();
		RectTransform bar = (RectTransform)new GameObject("Bar", typeof(RectTransform)).transform;
		bar.SetParent(ui.transform, false);
		bar.sizeDelta = new Vector2(10, 10);
		bar.gameObject.AddComponent<CopyParentSize>().CopyWidth = true;
		Canvas canvas = ui.GetComponent<Canvas>();
		TestGame.Frames(2);

		// At first the canvas renders through CamRender with scale 428 / 800. The MoveToCamera
		// message with true moves it to CamScroll, and the scale becomes 600 / 800.
		Assert.Equal("CamRender", canvas.worldCamera.name);
		Assert.Equal(428f / 800, canvas.scaleFactor, 3);
		ui.SendMessage("MoveToCamera", true);
		TestGame.Frames(1);
		Assert.Equal("CamScroll", canvas.worldCamera.name);
		Assert.Equal(600f / 800, canvas.scaleFactor, 3);
		Assert.Equal(new Vector2(321, 240), frame.sizeDelta);
		// Through CopyWidth the bar takes its parent's width of 300 while keeping its own height
		// of 10.
		Assert.Equal(new Vector2(300, 10), bar.sizeDelta);
		// Activating the travel map with a dummy target makes the game camera's target that
		// object.
		Assert.Same(target.transform, cam.target);
		Assert.Equal(-8f / 3, target.transform.localPosition.x, 3);
	}

	[Fact]
	public void TeleportingThePlayerSnapsTheCameraOntoHer()
	{
		TestGame.Start();
		CustomCamera2D cam = Rig(600);
		cam.gameObject.AddComponent<MainCamera>();
		Player kathy = new GameObject("Kathy").AddComponent<Player>();
		kathy.gameObject.AddComponent<TelvoraChar>();
		TestGame.Frames(2);

		// No screen size is set here. −100 lies inside the limits and is taken as is, while −300
		// is clamped to −172, the same lower limit asserted for the 16:9 case.
		kathy.SetPosition(-100f, 0f);
		Assert.Equal(-100f, cam.transform.position.x);
		kathy.SetPosition(-300f, 0f);
		Assert.Equal(-172f, cam.transform.position.x);
	}
}
