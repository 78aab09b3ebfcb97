/*
 * Pulses the sprite's alpha between Faded and Full on unscaled time, so it keeps moving while the
 * game is paused.
 */
using UnityEngine;

public class LightningGlow : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public float Faded;
    public float Full;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        float t = Time.unscaledTime;
        var wave = Mathf.Sin(t) * Mathf.Sin(t * 3.14f);
        wave = (wave * 0.5f) + 0.5f;
        // Squaring biases the pulse toward Faded: a product of 0 maps to 0.5, which becomes 0.25
        // of the way to Full.
        wave = wave * wave;
        spriteRenderer.color = new Color(1,1,1,Mathf.Lerp(Faded, Full, wave));    
    }
}
