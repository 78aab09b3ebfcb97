using UnityEngine;
using AC;

/// <summary>
/// Toggles the scene's vertical movement override.
/// </summary>
public class SetVerticalMovementFactor : MonoBehaviour
{
	private void TurnOff()
	{
		KickStarter.sceneSettings.overrideVerticalReductionFactor = false;
	}
	private void TurnOn()
	{
		KickStarter.sceneSettings.overrideVerticalReductionFactor = true;
	}
}
