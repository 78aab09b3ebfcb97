/*
 * Fades a backdrop image in while any of four named menus is up and out when none is. The fade
 * runs on unscaled time, so it still moves while the game is paused. Update checks visibility
 * through a nested MenuCollection and starts a new fade only when visibility flips. During scene
 * loads and in menu scenes the image is forced transparent. The image blocks clicks only while it
 * is at least faintly visible.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;

public class PausedBackground : MonoBehaviour
{
    /// <summary>
    /// Kept as the hidden target so the fade-out changes alpha only toward zero.
    /// </summary>
    private readonly Color transparent = new Color(0, 0, 0, 0);

    public Image FadeImage;
    [Range(0f, 1f)]
    public float FadeTime;

    private bool isVisible;
    private Color targetColor;
    private Color fadedColor;
    private float endTime;
    private MenuCollection pauseMenus;

    private void Start()
    {
        // The colour authored on the image is the fully shown target, so it is read before Update
        // changes it.
        fadedColor = FadeImage.color;
        pauseMenus = new MenuCollection("Pause", "Options", "SaveLoad", "Controls");
    }
    private void Update()
    {
        if (KickStarter.sceneChanger.IsLoading())
        {
            FadeImage.color = transparent;
            return;
        }
        // A new fade is started only on a flip, so endTime is not pushed forward every frame while
        // a menu stays open.
        if(isVisible != pauseMenus.IsAnyVisible())
        {
            isVisible = !isVisible;
            SetFadeTarget(isVisible);
        }
        if (KickStarter.sceneSettings.IsMenuScene())
        {
            FadeImage.color = transparent;
        }
        else
        {
            // Progress runs from 0 at the flip to 1 at endTime. With FadeTime 0.5, it is 0.5 a
            // quarter second in. Lerping from the current colour each frame makes the fade ease
            // out, and it lands exactly on the target once the value reaches 1.
            var value = Mathf.Clamp(1f - (endTime - Time.unscaledTime) / (FadeTime), 0, 1);
            FadeImage.color = Color.Lerp(FadeImage.color, targetColor, value);
        }
        
        FadeImage.raycastTarget = FadeImage.color.a > .001f;
    }

    private void SetFadeTarget(bool shouldBeVisible)
    {
        targetColor = shouldBeVisible ? fadedColor : transparent;
        endTime = Time.unscaledTime + FadeTime;
    }

    public void SetPauseReturning()
    {
        // This flag makes MenuCollection ignore the enabled Pause menu, so the backdrop can fade
        // out while Pause is still closing.
        PlayerMenus.GetMenuWithName("Pause").isReturning = true;
    }

    /// <summary>
    /// Looks up the named menus once, when it is constructed, and answers whether any of them
    /// should keep the backdrop shown.
    /// </summary>
    private class MenuCollection
    {
        private bool overrideHide = true;
        private readonly List<Menu> menus = new List<Menu>();
        
        public MenuCollection(params string[] menuNames)
        {
            foreach (var name in menuNames)
            {
                menus.Add(PlayerMenus.GetMenuWithName(name));
            }
        }

        public bool IsAnyVisible()
        {
            if (overrideHide)
            {
                // && binds tighter than ||. A menu counts if it is enabled and is not a returning
                // Pause menu, or if it is flagged as running a long operation, whether or not it
                // is enabled.
                return menus.Any(x=> 
                    x.IsEnabled() && !IsPauseReturning(x) || 
                     x.isRunningLongOperation
                    );
            }
            return false;
        }

        private static bool IsPauseReturning(Menu x)
        {
            return x.title == "Pause" && x.isReturning;
        }
    }
}
