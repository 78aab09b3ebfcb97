using AC;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ScreenFadeOrdering : MonoBehaviour
{
	/// <summary>
	/// Static, so one setting applies to every fade canvas.
	/// </summary>
	public static bool ShouldFadeBeOnTop;

	private Image image;

	private Canvas fadeCanvas;

	void Start()
	{
		image = GetComponent<Image>();
		fadeCanvas = GetComponentInParent<Canvas>();
		// Run once here so the layers are right on the first frame.
		Update();
	}

	void Update()
	{
		// If fading out - this canvas must be on top of everything,
		// while not on _PauseMenu
		bool fading = image.color.a > 0.0001f;
		string cursorLayerName = "Cursor";

		// While paused the cursor stays on the Cursor layer even when a fade is visible.
		if (fading && KickStarter.stateHandler.gameState != GameState.Paused)
		{
			cursorLayerName = "UI";
		}
		
		UnityUICursor.SetCanvasLayer(cursorLayerName);
		
		// Chapter complete needs this to be on top of the AC cursor, but both Cursor and UI are conflicting
		// with one another with the ordering (AC cursor code is changing layers in LateUpdate, and there's no way
		// to change the order between two canvases on the same sorting layer???)
		// So its either the AC cursor or this needs to be on top, but not both. This is a work around.
		// I tried MANY approaches and this is the only one that worked. Whoops
		
		string fadeLayerName = "UI";
		if (ShouldFadeBeOnTop)
		{
			fadeLayerName = "Cursor";
		}
		
		SetCanvasLayer(fadeLayerName);
	}

	private void SetCanvasLayer(string fadeLayerName)
	{
		if (fadeCanvas.sortingLayerName != fadeLayerName)
		{
			fadeCanvas.sortingLayerID = SortingLayer.NameToID(fadeLayerName);
		}
	}
}
