/*
 * Chooses the corner this object's AutoAlignAspectWithPivot anchors to, based on the pair of entry
 * and target exit directions, and applies it at once. The entry scene gives AlignDownRight, and
 * each pair of adjacent directions maps to one corner in either order. WEST with EAST picks one of
 * the two lower corners at random, and NORTH with SOUTH picks any Align value. Start must run
 * before Align.
 */
using AC;
using UnityEngine;

public class MedleyAlignment : MonoBehaviour
{
    private GVar enterDirection;
    private GVar targetLeaveDirection;
    private GVar isInEntryScene;

    public void Start()
    {
        enterDirection = LocalVariables.GetVariable("EnterDirection");
        targetLeaveDirection = LocalVariables.GetVariable("TargetLeaveDirection");
        isInEntryScene = LocalVariables.GetVariable("IsInEntryScene");
    }

    public void Align()
    {
        AutoAlignAspectWithPivot alignment = GetComponent<AutoAlignAspectWithPivot>();

        if (isInEntryScene.BooleanValue)
        {
            alignment.align = AutoAlignAspectWithPivot.Align.AlignDownRight;
        }
        else if (AreDirectionsUsed("NORTH", "EAST"))
        {
            alignment.align = AutoAlignAspectWithPivot.Align.AlignDownLeft;
        }
        else if (AreDirectionsUsed("EAST", "SOUTH"))
        {
            alignment.align = AutoAlignAspectWithPivot.Align.AlignUpLeft;
        }
        else if (AreDirectionsUsed("SOUTH", "WEST"))
        {
            alignment.align = AutoAlignAspectWithPivot.Align.AlignUpRight;
        }
        else if (AreDirectionsUsed("WEST", "NORTH"))
        {
            alignment.align = AutoAlignAspectWithPivot.Align.AlignDownRight;
        }
        else if (AreDirectionsUsed("WEST", "EAST"))
        {
            alignment.align = RandomAlign(AutoAlignAspectWithPivot.Align.AlignDownLeft, AutoAlignAspectWithPivot.Align.AlignDownRight);
        }
        else if (AreDirectionsUsed("NORTH", "SOUTH"))
        {
            alignment.align = RandomAlign();
        }

        // Update applies the choice now; when no pair matched, the previous align value is applied
        // again.
        alignment.Update();
    }

    /// <summary>
    /// With no arguments, it draws from every value of the Align enum.
    /// </summary>
    private AutoAlignAspectWithPivot.Align RandomAlign(params AutoAlignAspectWithPivot.Align[] aligns)
    {
        if (aligns.Length == 0)
        {
            aligns = (AutoAlignAspectWithPivot.Align[]) AutoAlignAspectWithPivot.Align.GetValues(typeof(AutoAlignAspectWithPivot.Align));
        }

        return aligns[Random.Range(0, aligns.Length)];
    }
    
    private bool AreDirectionsUsed(string d1, string d2)
    {
        // Directions are compared exactly as stored, without upper-casing, in either order.
        return (enterDirection.TextValue == d1 && targetLeaveDirection.TextValue == d2)
            || (enterDirection.TextValue == d2 && targetLeaveDirection.TextValue == d1);
    }
}
