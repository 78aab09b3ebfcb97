/*
 * Pulses a sprite's alpha on a sine wave: with a starting alpha of 0.8 and FadeStrength 0.2, it
 * swings between 0.4 and 0.8. Each beam gets a random phase and a period of FadeCycleTime divided
 * by a factor from 1 to 1.2.
 */
using AC;
using UnityEngine;

public class LightBeam : MonoBehaviour
{
    public AC_Direction Edge;
    public float FadeCycleTime;
    public float FadeStrength;

    private SpriteRenderer sprite;
    private float initialAlpha;
    private float offset;
    private float speedVariation;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();

        initialAlpha = sprite.color.a - FadeStrength;
        offset = Random.value * 10;
        speedVariation = 1 + Random.value * 0.2f;
    }

    void Update()
    {
        Color color = sprite.color;
        float sine = Mathf.Sin(offset + Time.time * speedVariation / FadeCycleTime * 2 * Mathf.PI);

        color.a = initialAlpha + sine * FadeStrength;
        sprite.color = color;
    }
}
