/*
 * Closes the menu that owns this object's canvas in three cases: when the game pauses, when input
 * switches away from keyboard or controller, or when UICancel or Menu is pressed.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class VirtualKeyboardExit : MonoBehaviour
{
    private void OnEnable ()
	{
		EventManager.OnEnterGameState += OnEnterGameState;
        RewiredInputListener.InputMethodChanged += OnInputChanged;
	}
	
	
	private void OnDisable ()
	{
        EventManager.OnEnterGameState -= OnEnterGameState;
        RewiredInputListener.InputMethodChanged -= OnInputChanged;
	}

    private void OnEnterGameState (GameState _gameState)
    {
        if (_gameState == GameState.Paused)
        {
            CloseKeyboard(true);
        }
    }

    private void OnInputChanged(InputMethod newmethod)
    {
        if (newmethod != InputMethod.KeyboardOrController)
        {
            CloseKeyboard(true);
        }
    }

    private void Update()
    {
		if (KickStarter.playerInput.InputGetButtonDown("UICancel", false) || KickStarter.playerInput.InputGetButtonDown("Menu", false))
        {
            CloseKeyboard(false);
        }
    }

    public void CloseKeyboard(bool force = false)
	{
        // force is inverted into TurnOff's argument: the pause and input-change paths pass false,
        // and the button path passes true.
        KickStarter.playerMenus.GetMenuWithCanvas( GetComponent<Canvas>() ).TurnOff(!force);
	}
}
