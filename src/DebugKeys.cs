/*
 * In debug builds only, F9 unlocks and F10 resets every achievement through PersistentDataHandler.
 * If both go down in the same frame, only F9 acts.
 */
using UnityEngine;

public class DebugKeys : MonoBehaviour
{
    private void Update()
    {
        if (Debug.isDebugBuild)
        {
            if (Input.GetKeyDown(KeyCode.F9))
            {
                PersistentDataHandler.UnlockAllAchievements();
            }
            else if (Input.GetKeyDown(KeyCode.F10))
            {
                PersistentDataHandler.ResetAllAchievements();
            }
        }
    }
}
