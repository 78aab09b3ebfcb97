using AC;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ScrollRect that the controller's movement stick scrolls freely while GamepadFreeScrolling is
/// on.
/// </summary>
public class CustomScrollRect : ScrollRect
{
	public bool GamepadFreeScrolling = true;
	/// <summary>
	/// Share of the scroll range covered per second at full tilt.
	/// </summary>
	public float GamepadScrollSpeed = 1f;

	private void Update()
	{
		if (!GamepadFreeScrolling || KickStarter.settingsManager.inputMethod != InputMethod.KeyboardOrController)
			return;

		Vector2 input = new Vector2(KickStarter.playerInput.InputGetAxis("Horizontal"), KickStarter.playerInput.InputGetAxis("Vertical"));
		if (input == Vector2.zero)
			return;

		Vector2 pos = normalizedPosition + input * GamepadScrollSpeed * Time.unscaledDeltaTime;
		normalizedPosition = new Vector2(Mathf.Clamp01(pos.x), Mathf.Clamp01(pos.y));
	}
}
