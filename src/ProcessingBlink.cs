/*
 * Flickers an Image between the On and Off sprites at random intervals while blinking is active.
 * StartBlinking restarts the coroutine. StopBlinking clears the flag and shows Off at once, but
 * the loop still finishes its current cycle, so the image can flash On once more before the loop
 * exits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProcessingBlink : MonoBehaviour
{
    public Sprite Off;
    public Sprite On;

    private bool isBlinking = false;
    private Image blinkImage;

    // Use this for initialization
    void Start ()
    {
        blinkImage = GetComponent<Image>();
    }


    public void StartBlinking()
    {
        isBlinking = true;
        // Each call starts a new coroutine, so a loop left from an earlier call is stopped first.
        StopAllCoroutines();
        StartCoroutine(ContinuouslyBlink());
    }

    public void StopBlinking()
    {
        isBlinking = false;
        TurnOff();
    }


    /// <summary>
    /// Each cycle stays dark for 0.02 to 0.4 seconds, then shows On for 0.02 to 0.4 seconds.
    /// </summary>
    IEnumerator ContinuouslyBlink()
    {
        float minLightTime = 0.02f;
        float maxLightTime = 0.4f;
        float minWaitTime = 0.02f;
        float maxWaitTime = 0.4f;



        while(isBlinking)
        {
            yield return new WaitForSeconds(Random.Range(minWaitTime, maxWaitTime));

            TurnOn();

            yield return new WaitForSeconds(Random.Range(minLightTime, maxLightTime));

            TurnOff();
        }
    }

    private void TurnOn()
    {
        blinkImage.sprite = On;
    }
    private void TurnOff()
    {
        blinkImage.sprite = Off;
    }
}
