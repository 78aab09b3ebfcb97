/*
 * Shows one weather effect (sprite, looping sound with fade-in, and sprite animation) when the
 * global weather equals weatherCondition, and hides and stops it otherwise. SetupWeather makes
 * that choice in Start, after a save loads, and when "g_Weather" is uploaded. OnEnable runs before
 * Start, so the components are cached before the first choice.
 */
using UnityEngine;
using AC;
using PowerTools;

[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(Sound))]
[RequireComponent(typeof(SpriteAnim))]
public class WeatherEffect : MonoBehaviour
{
	// Modes
	public Sprite sprite;
	public int sortOrder;
	public AnimationClip animClip;
	public AudioClip audioClip;
	public Weather weatherCondition;
	
	private SpriteRenderer spriteRend;
	private Animator animator;
	private Sound sound;
	
	// Play our fx
	public void PlayEffect()
	{
		spriteRend.enabled = true;
		spriteRend.sprite = sprite;
		// The sort order is reapplied on every play so the effect layers as configured.
		spriteRend.sortingOrder = sortOrder;
		
		sound.Play(audioClip, true, 0);
		sound.FadeIn(1, true, 0);

		animator.enabled = true;
		var animComponent = GetComponent<SpriteAnim>();
		animComponent.Play(animClip);
		// Random.value (0 to 1) as the start time, so copies of this effect begin at different
		// points.
		animComponent.SetTime(Random.value);
	}
	
	// Start Weather Effect Coroutine
	public void SetupWeather()
	{
		var _weather = GlobalVariables.GetVariable((int)GlobalVar.g_Weather, false);
		// A missing variable cancels the effect, the same as a weather mismatch.
		if (_weather != null && _weather.IntegerValue == (int)weatherCondition)
			PlayEffect();
		else CancelEffect();
	}

	// Cancel Our Fx
	public void CancelEffect()
	{
		// Disabling the Animator and renderer hides the effect without losing the cached
		// references.
		animator.enabled = false;
		spriteRend.enabled = false;
		sound.Stop();
	}

	private void OnEnable()
	{
		EventManager.OnUploadVariable += OnVariableUpload;
		EventManager.OnFinishLoading += SetupWeather;
		
		spriteRend = GetComponent<SpriteRenderer>();
		animator = GetComponent<Animator>();
		sound = GetComponent<Sound>();
	}

	private void Start()
	{
		SetupWeather();
	}

	private void OnDisable()
	{
		EventManager.OnUploadVariable -= OnVariableUpload;
		EventManager.OnFinishLoading -= SetupWeather;
	}

	public void OnVariableUpload(GVar variable, Variables variables)
	{
		if (variable.label == "g_Weather")
		{
			SetupWeather();
		}
	}
}
