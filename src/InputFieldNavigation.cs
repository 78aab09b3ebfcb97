/*
 * Adds controller and keyboard navigation to a focused input field. A vertical axis push picks the
 * field's up or down neighbour, which is selected only when the axis is released. Tab and
 * Shift+Tab move to the configured fields. UISubmit fires the submit button unless the input
 * method is KeyboardOrController. Nothing happens during cutscenes or while another object holds
 * focus.
 */
using Rewired.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputFieldNavigation : MonoBehaviour, ISelectHandler
{
	public InputField PreviousTabSelection;
	public InputField NextTabSelection;
	public Button SubmitButton;

	Selectable selectableOnRelease;
	bool waitForRelease;

	public void Start()
	{
		if (PreviousTabSelection == null && NextTabSelection == null && SubmitButton == null)
		{
			Debug.LogError("No navigation settings set for " + gameObject.name);
		}
	}

	public void Update()
	{
		if (AC.KickStarter.stateHandler.gameState == AC.GameState.Cutscene ||
			AC.KickStarter.playerMenus.EventSystem.currentSelectedGameObject != gameObject)
		{
			return;
		}

		float yAxis = AC.KickStarter.playerInput.InputGetAxis("UIVertical");
		// Any nonzero axis counts as a push. The target is picked once per push and selected on
		// release, so holding the stick moves only one step.
		bool movingY = Mathf.Abs(yAxis) > 0;
		if (movingY && !waitForRelease)
		{
			CustomInputField field = GetComponent<CustomInputField>();
			selectableOnRelease = (yAxis > 0)
				? field.FindSelectableOnUp()
				: field.FindSelectableOnDown();
			waitForRelease = true;
		}
		else if (!movingY && waitForRelease)
		{
			if (selectableOnRelease != null)
			{
				selectableOnRelease.Select();
				selectableOnRelease = null;
			}
			waitForRelease = false;
		}

		if (Input.GetKeyDown(KeyCode.Tab))
		{
			InputField fieldToSelect = NextTabSelection;
			// Shift+Tab goes to PreviousTabSelection. If the chosen field is null, Tab does
			// nothing.
			if (Input.GetKey(KeyCode.LeftShift))
			{
				fieldToSelect = PreviousTabSelection;
			}

			if (fieldToSelect != null)
			{
				fieldToSelect.ActivateInputField();
				fieldToSelect.Select();
			}
		}

		if (AC.KickStarter.playerInput.InputGetButtonDown("UISubmit") &&
			SubmitButton != null &&
			AC.KickStarter.settingsManager.inputMethod != AC.InputMethod.KeyboardOrController)
		{
			SubmitButton.onClick.Invoke();
		}
	}

	public void OnSelect(BaseEventData eventData)
	{
		// Gaining focus arms the release wait with no target. An axis still held from the move
		// that got here then only clears the flag on release and does not move on again.
		selectableOnRelease = null;
		waitForRelease = true;
	}
}
