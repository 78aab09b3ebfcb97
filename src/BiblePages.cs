/*
 * Drives a two-page menu. While enabled it listens for menu clicks, and an arrow click in the
 * "BiblePages" menu swaps the background sprite, shows that page's text element and hides the
 * other, hides the clicked arrow, shows the opposite one, and plays the page sound. Enabling also
 * turns off the "Pause" menu and, on narrow mobile screens, moves the left arrow button.
 */
using UnityEngine;
using AC;
using UnityEngine.UI;

public class BiblePages : MonoBehaviour
{
	public Image bibleBackground;
	public RectTransform txtMending;
	public RectTransform txtSacraments;
	public Sprite pageOne;
	public Sprite pageTwo;

	/// <summary>
	/// Fetched from this GameObject in OnEnable; both arrow branches play it, so a Sound component
	/// must be present.
	/// </summary>
	private Sound pageAud;
	
	void OnEnable()
	{
		EventManager.OnMenuElementClick += OnMenuElementClick;
		PlayerMenus.GetMenuWithName("Pause").TurnOff();
		
		pageAud = GetComponent<Sound>();

		// Reset button layout for mobile
		if (Utility.IsMobileBuild() && CustomCamera2D.GetAspectRatio() < AspectHelper.Aspect16by10 && !AspectHelper.IsAspect(AspectHelper.Aspect16by10))
		{
			// Reached only on mobile builds narrower than 16:10. It pins the left arrow's left
			// edge 24 units from its anchor.
			var btnLeft = PlayerMenus.GetElementWithName("BiblePages", "LeftArrow") as MenuButton;
			if (btnLeft)
			{
				var btnTransform = btnLeft.uiButton ? btnLeft.uiButton.GetComponent<RectTransform>() : null;
				if (btnTransform)
				{
					btnTransform.offsetMin = new Vector2(24, btnTransform.offsetMin.y);
					// The width is derived from the new left edge: offsetMax.x = 24 + 29 = 53, so
					// the button is 29 units wide.
					btnTransform.offsetMax = new Vector2(btnTransform.offsetMin.x + 29, btnTransform.offsetMax.y);
					btnTransform.ForceUpdateRectTransforms();
				}
			}
		}
	}

	void OnDisable()
	{
		EventManager.OnMenuElementClick -= OnMenuElementClick;
	}

	void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int _buttonPressed)
	{
		// Menu and element titles are compared exactly, so clicks from any other menu are ignored.
		if (_menu.title == "BiblePages")
		{
			if (_element.title == "LeftArrow")
			{
				bibleBackground.sprite = pageOne;
				PlayerMenus.GetElementWithName("BiblePages", "MendingText").IsVisible = true;
				PlayerMenus.GetElementWithName("BiblePages", "SacramentsText").IsVisible = false;
				// Hiding the clicked arrow leaves visible only the arrow that leads back to the
				// other page.
				_element.IsVisible = false;
				PlayerMenus.GetElementWithName("BiblePages", "RightArrow").IsVisible = true;
				pageAud.Play();
			}
			else if (_element.title == "RightArrow")
			{
				bibleBackground.sprite = pageTwo;
				PlayerMenus.GetElementWithName("BiblePages", "SacramentsText").IsVisible = true;
				PlayerMenus.GetElementWithName("BiblePages", "MendingText").IsVisible = false;
				_element.IsVisible = false;
				PlayerMenus.GetElementWithName("BiblePages", "LeftArrow").IsVisible = true;
				pageAud.Play();
			}
		}
	}
}
