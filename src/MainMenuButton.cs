/*
 * Hides the in-game menu button on non-mobile builds whenever the component wakes, starts or is
 * enabled. On each left mouse press, it opens the Pause menu if the press lands inside that button
 * and the menu is not already fading.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class MainMenuButton : MonoBehaviour
{
	void RefreshButton()
    {
        var menuButton = PlayerMenus.GetElementWithName("InGame", "MenuButton") as MenuButton;
		if (menuButton && !Utility.IsMobileBuild ())
		{
			menuButton.Hide();
		}
	}
	
	public void OnEnable()
	{
		RefreshButton();
	}
	
	public void Start()
	{
		RefreshButton();
	}
	
	public void Awake()
	{
		RefreshButton();
	}
    /// <summary>
    /// Maps a screen point into a UI space 240 units high, centred in a width of 428. At a 4:3
    /// aspect, width is 320 and leftoverSpace is 108, so screen x 0 maps to 54. The y axis is
    /// flipped, so y 0 becomes 240.
    /// </summary>
    private Vector2 ConvertScreenPosToUIPos(Vector2 _point)
    {
        //The width of the game
        float width = CustomCamera2D.GetAspectRatio() * 240f;

        //Override values
        if (AspectHelper.IsAspect16by9())
            width = 428f;

        float leftoverSpace = 428f - width;

        _point.x = Mathf.Round((_point.x / Screen.width) * width + leftoverSpace / 2);
        _point.y = Mathf.Round(((Screen.height - _point.y) / Screen.height) * 240);
        return _point;
    }
    public void Update()
	{
        if (Input.GetMouseButtonDown(0))
        {
            var menuButton = PlayerMenus.GetElementWithName("InGame", "MenuButton") as MenuButton;
            if (menuButton)
            {
                RectTransform rect = menuButton.GetRectTransform(0);
                Vector2 rectPos = KickStarter.playerInput.GetInvertedMouse();
                if (RectTransformUtility.RectangleContainsScreenPoint(rect, ConvertScreenPosToUIPos(rectPos), menuButton.ParentMenu.RuntimeCanvas.worldCamera))
                {
                    var menu = PlayerMenus.GetMenuWithName("Pause");

                    if(!menu.IsFading())
                        menu.TurnOn();
                }
            }
        }       
    }
}
