/*
 * Places every descendant that has a SpriteAnim evenly on a circle around this object, spinning
 * them clockwise once per FullSpinTime seconds while their shared radius pulses.
 */
using PowerTools;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SmokyLightsSpinner : MonoBehaviour
{
    private List<Transform> children = new List<Transform>();

    private const float MinRadius = 1.2f;
    private const float MaxRadius = 1.4f;
    private const float FullSpinTime = 5f;
    private const float PulseSpeed = 2.8f;
    private const float DegreesPerSecond = 360f / FullSpinTime;

    private void Start()
    {
        children = GetComponentsInChildren<SpriteAnim>().Select(x => x.transform).ToList();
    }

    private void Update()
    {
        for (int i = 0; i < children.Count; i++)
        {
            // Base angles are evenly spaced, so four children start 90 degrees apart, and all of
            // them advance by 72 degrees per second.
            float degree = (360f / children.Count * i) + (Time.time * DegreesPerSecond);
            // Sin swings from -1 to 1 and is moved to 0 to 1, so the radius pulses between
            // MinRadius and MaxRadius.
            float radius = MinRadius + (MaxRadius - MinRadius) * (Mathf.Sin(Time.time * PulseSpeed) + 1) / 2;
            // Rotating up by a negative angle turns clockwise, and the offset is added in world
            // space.
            Vector3 position = Quaternion.Euler(0, 0, -degree) * Vector3.up * radius;
            children[i].position = transform.position + position;
        }
    }
}
