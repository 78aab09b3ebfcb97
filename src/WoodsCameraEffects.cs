/*
 * Forwards calls to two screen effects: fire strength changes by 1, and tripping strength by a
 * tenth of the given change.
 */
using UnityEngine;

public class WoodsCameraEffects : MonoBehaviour
{
    public ScreenEffect FireEffect;
    public ScreenEffect TrippingEffect;

    public void TurnOnFireEffect()
    {
        FireEffect.AddStrength(1);
    }

    public void TurnOffFireEffect()
    {
        FireEffect.AddStrength(-1);
    }

    public void AddTrippingStrength(int change)
    {
        // A change of 3 adds 0.3.
        TrippingEffect.AddStrength(change * 0.1f);
    }

    public void AddTrippingStrengthInstant(int change)
    {
        TrippingEffect.AddStrengthInstant(change * 0.1f);
    }

    public void TurnOffTrippingEffect()
    {
        TrippingEffect.AddStrength(-1);
    }
}
