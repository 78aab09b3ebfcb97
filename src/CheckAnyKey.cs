/*
 * Runs a CallAL on the first valid key press, or on a click on any menu element titled "Return",
 * then stays inert until enabled again. Enabling re-arms it unless a Button on the same object is
 * non-interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class CheckAnyKey : MonoBehaviour
{
	public CallAL actionList;
	/// <summary>
	/// Arming flag: cleared on the first trigger so the action list runs only once per enable.
	/// </summary>
	bool active;

	public Canvas menu;

	public string ignoredButton;

	// Update is called once per frame
	void Update()
	{
		if (!KickStarter.stateHandler.IsInCutscene() && active && KickStarter.playerInput.InputAnyKey() && IsValidInput()) 
		{
			active = false;
			actionList.Call();
		}
	}

	private bool IsValidInput()
	{ 
		// Presses are rejected while ignoredButton, EndCutscene or the left mouse button is held,
		// or while any movement or cursor axis reads off zero.
		return !KickStarter.playerInput.InputGetButton(ignoredButton) &&
			   !KickStarter.playerInput.InputGetButton("EndCutscene") &&
			   !Input.GetMouseButton(0) &&
			   Mathf.Approximately(KickStarter.playerInput.InputGetAxis("Horizontal"), 0.0f) &&
			   Mathf.Approximately(KickStarter.playerInput.InputGetAxis("Vertical"), 0.0f) &&
			   Mathf.Approximately(KickStarter.playerInput.InputGetAxis("CursorHorizontal"), 0.0f) &&
			   Mathf.Approximately(KickStarter.playerInput.InputGetAxis("CursorVertical"), 0.0f);
	}

	public void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int _buttonPressed)
	{
		// Only the element title is checked, so a "Return" element in any menu triggers it.
		if (_menu != null && _element.title == "Return" && active)
		{
			active = false;
			actionList.Call();
		}
	}

	private void OnEnable()
	{
		Button btn = GetComponent<Button>();
		if (btn && !btn.interactable) active = false;
		else active = true;
		EventManager.OnMenuElementClick += OnMenuElementClick;
	}

	private void OnDisable()
	{
		EventManager.OnMenuElementClick -= OnMenuElementClick;
	}
}
