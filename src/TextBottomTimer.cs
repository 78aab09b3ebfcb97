using System.Collections;
using AC;
using UnityEngine;
using UnityEngine.UI;

public class TextBottomTimer : MonoBehaviour
{
	/// <summary>
	/// Holds the fade and display time options for the text display
	/// </summary>
	public Variables Variables;

	/// <summary>
	/// The coroutine for waiting before the menu fades out
	/// </summary>
	private Coroutine waitRoutine;

	public void OnAspectChanged()
	{
		// Width is the aspect ratio times 240, floored, e.g. 1.6 gives 384; 16:9 is fixed at 428.
		int width = Mathf.FloorToInt(CustomCamera2D.GetAspectRatio(_bClampWiderThan16by9: true) * 240);

		if (AspectHelper.IsAspect16by9())
		{
			width = 428;
		}

		if (Utility.IsMobileBuild())
		{
			PaddingSide = 64;
		}
		
		width -= PaddingSide * 2;

		// With 428 and padding 34 the text spans 360, offsets -180 to 180.
		textTransform.offsetMin = new Vector2(-width / 2, textTransform.offsetMin.y);
		textTransform.offsetMax = new Vector2(width / 2, textTransform.offsetMax.y);
		
		textTransform.ForceUpdateRectTransforms();
	}

	/// <summary>
	/// Called when disabled
	/// </summary>
	private void OnDisable()
	{
		CustomCamera2D.OnAspectChanged -= OnAspectChanged;
	}

	/// <summary>
	/// Called when enabled
	/// </summary>
	private void OnEnable()
	{
		Menu menu = PlayerMenus.GetMenuWithName("DisplayBottom");

		// Ensure the menu is there
		if (menu == null)
		{
			// Without the menu, no timer starts and aspect changes are never followed.
			return;
		}

		// Apply the new values
		float fadeTime = Variables.GetVariable("FadeTime").FloatValue;
		menu.fadeSpeed = fadeTime;
		float displayTime = Variables.GetVariable("DisplayTime").FloatValue;

		// Start fading out after X seconds
		waitRoutine = StartCoroutine(WaitAndFadeOut(menu, displayTime + fadeTime));
		
		CustomCamera2D.OnAspectChanged += OnAspectChanged;
		OnAspectChanged();
	}

	/// <summary>
	/// Waits for the display time, then turns the menu off
	/// </summary>
	private IEnumerator WaitAndFadeOut(Menu menu, float displayTime)
	{
		// Wait until the text display is supposed to be off, then turn it off
		yield return new WaitForSeconds(displayTime);
		// The wait is display plus fade time, e.g. 3 + 0.5 = 3.5 seconds, before the menu is
		// turned off.
		menu.TurnOff(true, 0);
	}

// Make sure the text box doesn't overlap the inventory
	public void Update()
	{
		// Grab the inventory
		Menu inventoryMenu = PlayerMenus.GetMenuWithName("Inventory");

		// Get original values
		float _newYPos = yMinClamp;

		// Make sure the inventory is there and set
		if (inventoryMenu && inventoryMenu.IsEnabled())
		{
			// Add the inventory's y offset
			RectTransform inventoryTransform =
				inventoryMenu.RuntimeCanvas.GetComponentInChildren<AutoAlignAspect>().GetComponent<RectTransform>();
			// The inventory needs an AutoAlignAspect child; e.g. inventory y -120 gives -70, while
			// -200 would give -150 and clamps to -100.
			_newYPos = Mathf.Clamp(yOffset + inventoryTransform.localPosition.y, yMinClamp, yMaxClamp);
		}

		// Set the new position
		textTransform.localPosition = new Vector3(textTransform.localPosition.x,
			_newYPos,
			textTransform.localPosition.z);
	}

	public float yOffset = 50;
	public float yMinClamp = -100;
	public float yMaxClamp = -32;

	public int PaddingSide = 34;

	public RectTransform textTransform;
}
