/*
 * Shows this fire sprite only while the FiresActive local variable is true, rerolled at start and
 * on every ElementsRandomizer.RandomizerRun event.
 */
using AC;
using UnityEngine;

public class ElementFire : MonoBehaviour
{
	private SpriteRenderer spriteRenderer;

	private RandomSpriteProperties spriteProperties;

	private void OnEnable()
	{
		ElementsRandomizer.RandomizerRun += Randomize;
	}

	private void OnDisable()
	{
		ElementsRandomizer.RandomizerRun -= Randomize;
	}

	private void Start()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteProperties = GetComponent<RandomSpriteProperties>();
		Randomize();
	}

	private void Randomize()
	{
		bool isOn = LocalVariables.GetBooleanValue("FiresActive");
		// Random.value > 0.3 passes about 70% of the time, so a fire stays hidden in roughly three
		// rolls out of ten even when fires are active.
		spriteRenderer.enabled = isOn && Random.value > 0.3f;
		spriteProperties.Randomize();
	}
}
