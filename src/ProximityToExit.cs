/*
 * Each frame, it takes the first exit in Exits that lies within its own maximum distance of the
 * player and sets the global KathyIsCloseToTargetExit flag to whether that exit's name matches the
 * target leave direction. Distances are compared squared: with NorthMaxDistance 3 and the player 2
 * units away, 4 < 9, so the exit is in range.
 */
using AC;
using System.Linq;
using UnityEngine;

public class ProximityToExit : MonoBehaviour
{
    public Transform[] Exits;

    public Transform PlayerPosition;
    public float NorthMaxDistance;
    public float SouthMaxDistance;
    public float WestMaxDistance;
    public float EastMaxDistance;

    private GVar targetDirection;
    private GVar kathyIsCloseToTargetExit;

    void Start()
    {
        targetDirection = LocalVariables.GetVariable("TargetLeaveDirection");
        kathyIsCloseToTargetExit = GlobalVariables.GetVariable("KathyIsCloseToTargetExit");
    }

    void Update()
    {
        // Without a player, the flag keeps its last value.
        if (PlayerPosition == null)
        {
            return;
        }

        // This is the first exit in array order that is in range, not the nearest; if two are in
        // range, the earlier one decides.
        Transform closestExit = Exits.FirstOrDefault(x => SqrDistanceToPlayer(x) < SqrExitMaxDistance(x));
        bool isCloseEnoughToTargetExit = IsCloseEnoughToTargetExit(closestExit);

        kathyIsCloseToTargetExit.BooleanValue = isCloseEnoughToTargetExit;
    }
    
    private float SqrDistanceToPlayer(Transform exit)
    {
        return (exit.position - PlayerPosition.position).sqrMagnitude;
    }

    private float SqrExitMaxDistance(Transform exit)
    {
        float unsquared = 0;

        // Any name other than the four directions gives 0, so that exit is never in range.
        switch (exit.name.ToUpper())
        {
            case "NORTH":
                unsquared = NorthMaxDistance;
                break;
            case "SOUTH":
                unsquared = SouthMaxDistance;
                break;
            case "WEST":
                unsquared = WestMaxDistance;
                break;
            case "EAST":
                unsquared = EastMaxDistance;
                break;
        }

        return unsquared * unsquared;
    }

    private bool IsCloseEnoughToTargetExit(Transform closestExit)
    {
        return closestExit != null && closestExit.name.ToUpper() == targetDirection.TextValue.ToUpper();
    }
}
