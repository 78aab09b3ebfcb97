/*
 * Sets the player's walk speed scale to 20.
 */
using AC;

public class KathySpeedChange : UnityEngine.MonoBehaviour
{
    public void ActivateHighSpeedMovement()
    {
        KickStarter.player.walkSpeedScale = 20;
    }
}
