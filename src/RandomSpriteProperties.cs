/*
 * On Start, and whenever Randomize is called, optionally gives the sprite a random uniform scale,
 * alpha and horizontal flip, each scale and alpha value drawn between its own min and max.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class RandomSpriteProperties : MonoBehaviour
{
    public bool randomizeScale;
    public float minScale;
    public float maxScale;

    public bool randomizeTransparency;
    public float minTransparency;
    public float maxTransparency;

    public bool randomizeFlip;

    void Start()
    {
        Randomize();
    }

    public void Randomize()
    {
        if (randomizeScale)
        {
            float scale = Random.Range(minScale, maxScale);
            // x and y share one value, and z stays at 1.
            transform.localScale = new Vector3(scale, scale, 1);
        }

        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();

        if (randomizeTransparency)
        {
            spriteRenderer.SetAlpha(Random.Range(minTransparency, maxTransparency));
        }

        if (randomizeFlip)
        {
            // The int Range excludes 2, so this is an even coin flip.
            spriteRenderer.flipX = Random.Range(0, 2) == 0;
        }
    }
}
