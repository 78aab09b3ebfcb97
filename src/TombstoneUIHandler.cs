/*
 * Closes the Tombstone menu on any left mouse button press.
 */
using UnityEngine;

using AC;

public class TombstoneUIHandler : MonoBehaviour
{
	void Update()
	{
        if (Input.GetMouseButtonDown(0))
        {
            PlayerMenus.GetMenuWithName("Tombstone").TurnOff();
        }
	}
}
