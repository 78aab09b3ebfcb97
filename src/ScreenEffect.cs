/*
 * Runs this camera's image through a full-screen material whose _Strength value eases toward
 * TargetStrength at StrengthIncreasePerSecond. Raising the target above zero switches the effect
 * on; once the target is zero, it switches off and both strengths are reset.
 */
using UnityEngine;

public class ScreenEffect : MonoBehaviour
{
	public Material Material;

	private Camera renderCamera;

	public bool IsOn { get; private set; }
	public float TargetStrength { get; set; }
	private float currentStrength;

	public float StrengthIncreasePerSecond = 0.05f;

	private void Start()
	{
		renderCamera = GetComponent<Camera>();
	}

	private void OnEnable()
    {
		currentStrength = TargetStrength = 0;
    }

	private void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		if (IsOn)
		{
			Graphics.Blit(src, dest, Material);
		}
		else
		{
			Graphics.Blit(src, dest);
		}
	}

	public void Activate()
	{
		IsOn = true;
		// Renders the camera right away so the switch shows without waiting for the next frame.
		renderCamera.Render();
	}

	public void Deactivate()
    {
		IsOn = false;
		currentStrength = TargetStrength = 0;

		renderCamera.Render();
	}

	public void AddStrength(float change)
    {
		// The target stays within 0 to 1 however large the change.
		TargetStrength = Mathf.Clamp01(TargetStrength + change);
    }

	public void AddStrengthInstant(float change)
    {
		AddStrength(change);
		currentStrength = TargetStrength;
	}

	private void UpdateEffectState()
    {
		if(TargetStrength > 0 && !IsOn)
        {
			Activate();
		}
		else if(TargetStrength <= 0 && IsOn)
        {
			Deactivate();
        }
    }

	private void Update()
	{
		// With the default 0.05 per second, strength climbs from 0 to 1 in 20 seconds.
		currentStrength = Mathf.MoveTowards(currentStrength, TargetStrength, StrengthIncreasePerSecond * Time.deltaTime);

		if (IsOn)
		{
			Material.SetFloat("_Strength", currentStrength);
		}

		UpdateEffectState();
	}
}
