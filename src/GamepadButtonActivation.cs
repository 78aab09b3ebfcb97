using UnityEngine;
using AC;
using UnityEngine.UI;

/// <summary>
/// Presses a UI button from a named input button, ignored while paused unless ActivateWhenPaused is
/// set.
/// </summary>
public class GamepadButtonActivation : MonoBehaviour
{
	public string ButtonName;
	public bool ActivateWhenPaused;
	Button button;

	// Use this for initialization
	void Start()
	{
		button = GetComponent<Button>();
	}

	// Update is called once per frame
	void Update()
	{
		if (KickStarter.playerInput.InputGetButtonDown(ButtonName) && (ActivateWhenPaused || KickStarter.stateHandler.gameState != GameState.Paused))
		{
			button.onClick.Invoke();
		}
	}
}
