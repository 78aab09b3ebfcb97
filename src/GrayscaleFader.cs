/*
 * Fades the material's "_EffectAmount" float between 0 and 1 over time. TurnOn and TurnOff set the
 * direction, Update moves the value each frame, and the Snap methods jump straight to an end value
 * and stop any fade.
 */
using UnityEngine;

public class GrayscaleFader : MonoBehaviour {
    public Material material;
    public float FadeSpeed = 0.2f;

    bool bFadingOut = false;
    bool bFadingIn = false;

    void SetAmount(float _Amount)
    {
        material.SetFloat("_EffectAmount", Mathf.Clamp(_Amount,0.0f,1.0f));
    }

    /// <summary>
    /// At the default FadeSpeed of 0.2, a full fade takes 5 seconds. The clamp holds the value at
    /// the end while the flag stays set.
    /// </summary>
    void Update()
    {
        float amt = material.GetFloat("_EffectAmount");
        if (bFadingIn)
            SetAmount(amt + Time.deltaTime*FadeSpeed);
        else if (bFadingOut)
            SetAmount(amt - Time.deltaTime*FadeSpeed);
    }
    public void TurnOff()
    {
        bFadingOut = true;
        bFadingIn = false;
    }

    public void TurnOn()
    {
        bFadingIn = true;
        bFadingOut = false;
    }
    public void SnapOff()
    {
        bFadingIn = false;
        bFadingOut = false;
        SetAmount(0.0f);
    }
    public void SnapOn()
    {
        bFadingIn = false;
        bFadingOut = false;
        SetAmount(1.0f);
    }
}
