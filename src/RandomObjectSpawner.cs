/*
 * Moves a sprite along its local x axis at spriteSpeed per second. When x falls to threshold or
 * below, it picks a new random sprite and jumps back to its start x plus a random offset between
 * minDelay and maxDelay, at y -1.
 */
using UnityEngine;
using AC;

public class RandomObjectSpawner : MonoBehaviour
{
	public Sprite[] randSprites;
	public float threshold;
	public float spriteSpeed;
	public float minDelay;
	public float maxDelay;
	
	private float startPos;

	private void Awake()
	{
		// The integer Random.Range excludes its upper bound, so any index of the array can be
		// chosen.
		GetComponent<SpriteRenderer>().sprite = randSprites[Random.Range(0, randSprites.Length)];
		startPos = transform.localPosition.x;
	}

	private void Update()
	{
		transform.Translate(Time.deltaTime * spriteSpeed, 0, 0);
		if (transform.localPosition.x <= threshold)
		{
			GetComponent<SpriteRenderer>().sprite = randSprites[Random.Range(0, randSprites.Length)];
			transform.localPosition = new Vector3(startPos + Random.Range(minDelay, maxDelay), -1, 0);
		}
	}
}
