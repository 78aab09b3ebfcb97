/*
 * While enabled, waits for a left click or the InteractionA button outside the paused state. It
 * then records the mouse position, runs SmokeEndAL and disables itself; StartSmoke enables it
 * again.
 */
using UnityEngine;

using AC;

public class SmokeHandler : MonoBehaviour
{
	public ActionListAsset SmokeEndAL;

	Vector2 MousePos;
	void StartSmoke()
	{
		enabled = true;
	}

	void StopSmoke()
	{
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0) || KickStarter.playerInput.InputGetButtonDown("InteractionA"))
		{
			if (KickStarter.stateHandler.gameState != GameState.Paused)
			{
				MousePos = KickStarter.playerInput.GetMousePosition();
				SmokeEndAL.Interact();
				enabled = false;
			}
		}
	}
}
