/*
 * Flickers the sprite's alpha on a frame count. Every threshold frames it picks alpha 0.5 +
 * alphaGainRate × 1–4 (0.6–0.9 at the default 0.1) and a new threshold of 4–9 frames.
 */
using UnityEngine;

public class SpriteAlphaFade : MonoBehaviour
{
	public float alphaGainRate = 0.1f;
	
	private int timer = 0;
	private int threshold = 10;

	private float alpha = 1f;

	private SpriteRenderer spriteRend;
	
	private void Awake()
	{
		spriteRend = GetComponent<SpriteRenderer>();
	}

	private void Update()
	{
		timer += 1;
		if (timer >= threshold)
		{
			alpha = 0.5f + (alphaGainRate * Random.Range(1, 5));
			threshold = 3 + Random.Range(1, 7);
			timer = 0;
		}

		spriteRend.color = new Color(1, 1, 1, alpha);
	}
}
