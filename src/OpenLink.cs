/*
 * Opens one of two fixed web links through the platform SDK. This happens when InteractionY is
 * pressed outside a cutscene, or when a Wishlist or WishlistMM button is clicked in the Demo menu;
 * the IsDemo global chooses which link opens. On enable, it also picks the image translations from
 * global variable 48 and subscribes to menu clicks, and it unsubscribes on disable.
 */
using UnityEngine;
using AC;
using FuryStudios.FurySDK.Platform;

public class OpenLink : MonoBehaviour
{
    private TranslatedImage img;
	public TranslationImages KRDC;
	public TranslationImages WOAM;

    public void Update()
    {
        if(!KickStarter.stateHandler.IsInCutscene() && KickStarter.playerInput.InputGetButtonDown("InteractionY"))
        {
            PerformOpenLink();
        }
    }

    //Open the link when a wishlist button in the demo menu is clicked.
    private void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int _buttonPressed)
    {
        if (_menu.title == "Demo")
        {
            if (_element.title == "Wishlist" || _element.title == "WishlistMM")
            {
                PerformOpenLink();
            }
        }
    }

    private static void PerformOpenLink()
    {
        //Open different links depending on game.
        bool l_IsDemo = GlobalVariables.GetBooleanValue("IsDemo", true);

        string l_webLink = "";
        if (l_IsDemo)
        {
            l_webLink = "https://www.gog.com/game/kathy_rain_directors_cut";
        }
        else
        {
            l_webLink = "https://www.gog.com/game/whispers_of_a_machine";
        }

        if (!string.IsNullOrEmpty(l_webLink))
        {
            SDK.OpenURL(l_webLink);
        }
    }

    void OnEnable()
    {
		img = GetComponent<TranslatedImage>();
		// This is chosen on every enable, so a change to variable 48 shows up the next time the
		// object is enabled.
		if(GlobalVariables.GetBooleanValue(48, true))
			img.Translations = KRDC;
		else
			img.Translations = WOAM;
		
        EventManager.OnMenuElementClick += OnMenuElementClick;
    }

    void OnDisable()
    {
        EventManager.OnMenuElementClick -= OnMenuElementClick;
    }
}
