/*
 * Scrolls a report page vertically inside a menu. On enable, the last selected inventory item's id
 * picks the background sprite and the one report label to show, hiding the other two. On the first
 * viewing of that report it also fades in three hint arrows. After a short wait, Update takes its
 * scroll range from the active label each frame and reads the controller axis, pointer position
 * near the screen edges, scroll wheel or touch drag. It clamps the page offset and fades the
 * arrows out once the reader moves away from the top. Disabling returns the page to the top and
 * shows the hidden labels again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ReportScrolling : MonoBehaviour
{
	/// <summary>
	/// Counts down from waitTime after each enable; scroll input is ignored until it drops below
	/// zero.
	/// </summary>
	private float timer;

	public float waitTime;

	public RectTransform docBody;

	public Image leftArrow, rightArrow, middleArrow;

	public Sprite oldBG, newBG;

	public float scrollSpeed;

	public float scrollWheelSpeed;

	public float scrollControllerSpeed;

	public float yScrollBorderTop;

	public float yScrollBorderBottom;

	/// <summary>
	/// Overwritten every frame by CalculateScrollBottom, so an inspector value is replaced before
	/// it is used for clamping.
	/// </summary>
	public float yScrollBottom;

	public float xNoScrollZoneRight;

	public float xNoScrollZoneLeft;

	public float yNoScrollZone;
	private AC.MenuLabel activeReport;
	private AC.MenuElement inactiveReport;
	private AC.MenuElement inactiveReport2;
	private Vector2 currentPos;

	/// <summary>
	/// Per-instance flags: the arrow hint fades in only the first time each report opens while this
	/// component exists, and FadeArrowsWhenScrolled treats any of them as proof a hint was shown.
	/// </summary>
	private bool grandpaShownOnce;
	private bool drowningShownOnce;
	private bool burglaryShownOnce;

	/// <summary>
	/// Set while a fade-out runs so FadeArrowsWhenScrolled does not start another coroutine every
	/// frame.
	/// </summary>
	private bool isFadingOutArrows;

	private void OnEnable()
	{
		timer = waitTime;
		AC.PlayerMenus.GetMenuWithName("Pause").TurnOff(canAnimate: true, 0f);

		if (AC.KickStarter.runtimeInventory.LastSelectedItem != null)
		{
			// Item id 12 shows DrowningText on the old background; ids 18 and 23 use the new
			// background with GrandpaText and BurglaryText.
			if(AC.KickStarter.runtimeInventory.LastSelectedItem.id == 12)
            {
				GetComponentInChildren<Image>().sprite = oldBG;
				inactiveReport = AC.PlayerMenus.GetElementWithName("Report", "GrandpaText");
				inactiveReport2 = AC.PlayerMenus.GetElementWithName("Report", "BurglaryText");

				activeReport = AC.PlayerMenus.GetElementWithName("Report", "DrowningText") as AC.MenuLabel;

				if (!drowningShownOnce)
				{
					// Arrows start enabled but fully transparent so FadeImage(false) can raise
					// their alpha from zero.
					rightArrow.color = new Color(1f, 1f, 1f, 0f);
					leftArrow.color = new Color(1f, 1f, 1f, 0f);
					middleArrow.color = new Color(1f, 1f, 1f, 0f);

					rightArrow.enabled = true;
					leftArrow.enabled = true;
					middleArrow.enabled = true;

					StartCoroutine(FadeImage(false));

					drowningShownOnce = true;
				}
			}
			else if (AC.KickStarter.runtimeInventory.LastSelectedItem.id == 18)
            {
				GetComponentInChildren<Image>().sprite = newBG;
				inactiveReport = AC.PlayerMenus.GetElementWithName("Report", "BurglaryText");
				inactiveReport2 = AC.PlayerMenus.GetElementWithName("Report", "DrowningText");

				activeReport = AC.PlayerMenus.GetElementWithName("Report", "GrandpaText") as AC.MenuLabel;

				if (!grandpaShownOnce)
                {
					rightArrow.color = new Color(1f, 1f, 1f, 0f);
					leftArrow.color = new Color(1f, 1f, 1f, 0f);
					middleArrow.color = new Color(1f, 1f, 1f, 0f);

					rightArrow.enabled = true;
					leftArrow.enabled = true;
					middleArrow.enabled = true;

					StartCoroutine(FadeImage(false));

					grandpaShownOnce = true;
				}
            }
			else if (AC.KickStarter.runtimeInventory.LastSelectedItem.id == 23)
            {
				GetComponentInChildren<Image>().sprite = newBG;
				inactiveReport = AC.PlayerMenus.GetElementWithName("Report", "GrandpaText");
				inactiveReport2 = AC.PlayerMenus.GetElementWithName("Report", "DrowningText");

				activeReport = AC.PlayerMenus.GetElementWithName("Report", "BurglaryText") as AC.MenuLabel;

				if (!burglaryShownOnce)
                {
					rightArrow.color = new Color(1f, 1f, 1f, 0f);
					leftArrow.color = new Color(1f, 1f, 1f, 0f);
					middleArrow.color = new Color(1f, 1f, 1f, 0f);

					rightArrow.enabled = true;
					leftArrow.enabled = true;
					middleArrow.enabled = true;

					StartCoroutine(FadeImage(false));

					burglaryShownOnce = true;
				}
            }

			// Only the active label stays visible; OnDisable reverses this.
			inactiveReport.IsVisible = false;
			inactiveReport2.IsVisible = false;
		}
	}

	private void OnDisable()
	{
		// Resetting y to 0 puts the page back at the top for the next opening.
		Vector3 pos = docBody.anchoredPosition;
		docBody.anchoredPosition = pos.WithY(0f);

		// Skips the restore when either label reference was never assigned.
		if (inactiveReport && inactiveReport2)
		{
			inactiveReport.IsVisible = true;
			inactiveReport2.IsVisible = true;
		}
	}

	/// <summary>
	/// Alpha changes by Time.deltaTime per frame, so either fade takes about one second; a fade-out
	/// also disables the arrows, which stops FadeArrowsWhenScrolled from starting it again.
	/// </summary>
	private IEnumerator FadeImage(bool fadeAway)
	{
		if (fadeAway)
		{
			for (float i = 1f; i >= 0; i -= Time.deltaTime)
			{
				rightArrow.color = new Color(1, 1, 1, i);
				leftArrow.color = new Color(1, 1, 1, i);
				middleArrow.color = new Color(1, 1, 1, i);

				yield return null;
			}

			rightArrow.enabled = false;
			leftArrow.enabled = false;
			middleArrow.enabled = false;
		}
		else
		{
			for (float i = 0f; i <= 1; i += Time.deltaTime)
			{
				rightArrow.color = new Color(1, 1, 1, i);
				leftArrow.color = new Color(1, 1, 1, i);
				middleArrow.color = new Color(1, 1, 1, i);

				yield return null;
			}
		}

		isFadingOutArrows = false;
	}

	private void Update()
	{
		CalculateScrollBottom();

		// Input only takes effect after the post-enable wait; until then the timer just counts
		// down.
		if (timer < 0f)
		{
			float moveSpeed;
			Vector3 pos;
			float newY;

			// The controller axis is read only in the Normal game state; in any other state,
			// paused included, the pointer path below runs.
			if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.KeyboardOrController && AC.KickStarter.stateHandler.gameState == AC.GameState.Normal)
			{
				moveSpeed = -AC.KickStarter.playerInput.InputGetAxis("Vertical") * scrollControllerSpeed; // Negative because negative y is down
			}
			else
			{
				currentPos = AC.KickStarter.playerInput.GetMousePosition();

				// Check for the pointer near the top/bottom screen borders
				float yFactor = currentPos.y / Screen.height; // 0-1
				// Example with both borders 0.1: a pointer at yFactor 0.95 gives upFactor 0.5 and
				// downFactor -0.5, moving the page back toward the top; at 0.05, upFactor is 0 and
				// downFactor 0.5, scrolling down.
				float upFactor = Mathf.Clamp01((yFactor - (1f - yScrollBorderTop)) / yScrollBorderTop);
				float downFactor = Mathf.Clamp01((yScrollBorderBottom - yFactor) / yScrollBorderBottom) - upFactor;

				// Prevent scrolling near hide report button
				float xFactor = currentPos.x / Screen.width;
				bool isAt16x9 = ((float)Screen.width / (float)Screen.height) > 4f / 3f;
				// On screens wider than 4:3, any x left of xNoScrollZoneLeft or right of
				// xNoScrollZoneRight blocks edge scrolling; otherwise only the upper-right region
				// does. Zeroing downFactor stops both directions because it already includes
				// upFactor.
				if ((xFactor > xNoScrollZoneRight && yFactor > yNoScrollZone) || (isAt16x9 && (xFactor > xNoScrollZoneRight || xFactor < xNoScrollZoneLeft)))
				{
					downFactor = 0f;
				}

				float scrollWheelFactor = AC.KickStarter.stateHandler.gameState == AC.GameState.Paused ? 0f : -Input.mouseScrollDelta.y; // Invert scroll for 'natural' scrolling

				// Convert to scroll amount
				moveSpeed = downFactor * scrollSpeed * Time.deltaTime + scrollWheelFactor * scrollWheelSpeed;

				if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.TouchScreen)
				{
					var ppCam = AC.KickStarter.mainCamera.GetComponent<UnityEngine.U2D.PixelPerfectCamera>();

					if (ppCam != null)
                    {
						if (AC.KickStarter.stateHandler.gameState != AC.GameState.Paused && Rewired.ReInput.touch.touchCount > 0)
						{
							// A touch drag replaces the pointer and wheel amount: the per-frame
							// pixel delta is rescaled to the reference resolution, so 54 px on a
							// 1080 px screen with refResolutionY 360 moves 18 units.
							moveSpeed = Rewired.ReInput.touch.GetTouch(0).deltaPosition.y / Screen.height * ppCam.refResolutionY;
						}
						else
						{
							moveSpeed = 0f;
						}
					}
				}
			}

			pos = docBody.anchoredPosition;
			// The offset stays between 0 (top) and yScrollBottom.
			newY = Mathf.Clamp(pos.y + moveSpeed, 0f, yScrollBottom);
			docBody.anchoredPosition = pos.WithY(newY);

			float docPosFactorY = (newY - yScrollBottom) / -yScrollBottom; // Factor is 0-1, 1 being top and 0 being bottom

			FadeArrowsWhenScrolled(docPosFactorY);
		}
		else
			timer -= Time.deltaTime;
	}

	private void CalculateScrollBottom()
	{
		// Calculate scroll bottom from dynamic text box height
		var textBox = activeReport.uiText.rectTransform;
		// Example: a label at anchored y -100 with height 500 gives 100 + 500 - 240 + 15 = 375.
		yScrollBottom = -textBox.anchoredPosition.y + textBox.sizeDelta.y - 240f + 15f; // 15 extra spacing for safety
	}

	private void FadeArrowsWhenScrolled(float docPosFactorY)
    {
		var readerHasBeenToolTipped = grandpaShownOnce || drowningShownOnce || burglaryShownOnce;
		var arrowsEnabled = leftArrow.enabled && middleArrow.enabled && rightArrow.enabled;

		// Below 0.9 means the page has left the top tenth of its range; with yScrollBottom 375,
		// that is any offset above 37.5.
		if(docPosFactorY < 0.9f && readerHasBeenToolTipped && !isFadingOutArrows && arrowsEnabled)
		{
			isFadingOutArrows = true;

			StartCoroutine(FadeImage(true));
		}
	}
}
