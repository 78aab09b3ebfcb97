/*
 * Chooses this object's sprite from the integer global weather variable, using the matching Sprite
 * field or Default when that field is empty. It re-evaluates on enable, after a save loads, and
 * when a variable labelled "g_Weather" is uploaded. A weather value with no case, or a missing
 * variable, leaves the current sprite unchanged.
 */
using AC;
using UnityEngine;

public class WeatherCheck : MonoBehaviour
{
	// Modes
	public Sprite Rainy;
	public Sprite Cloudy;
	public Sprite Sunny;
	public Sprite Evening;
	public Sprite Night;
	public Sprite LateAfternoon;
	public Sprite Default;
	
	// Set Our Weather
	void SetWeather()
	{
		// Local helper: an unassigned mode sprite falls back to Default rather than clearing the
		// renderer.
		void TrySetWeather(Sprite _Weather)
		{
			if (_Weather)
				GetComponent<SpriteRenderer>().sprite = _Weather;
			else
				GetComponent<SpriteRenderer>().sprite = Default;
		}
		
		var weather = GlobalVariables.GetVariable((int)GlobalVar.g_Weather);
		if (weather != null)
		{
			switch ((Weather)weather.IntegerValue)
			{
				case Weather.Rainy:
					TrySetWeather(Rainy);
					return;
				case Weather.Cloudy:
					TrySetWeather(Cloudy);
					return;
				case Weather.Sunny:
					TrySetWeather(Sunny);
					return;
				case Weather.Evening:
					TrySetWeather(Evening);
					return;
				case Weather.Night:
					TrySetWeather(Night); 
					return;
				case Weather.LateAfternoon:
					TrySetWeather(LateAfternoon);
					return;
			}
		}
	}

	public void OnVariableUpload(GVar variable, Variables variables)
	{
		// Matches by label while SetWeather reads by GlobalVar ID, so both must name the same
		// variable for updates to appear.
		if (variable.label == "g_Weather")
		{
			SetWeather();
		}
	}
	public void OnFinishLoading()
	{
		SetWeather();
	}
    
	
	private void OnEnable()
	{
		EventManager.OnUploadVariable += OnVariableUpload;
		EventManager.OnFinishLoading += OnFinishLoading;
		SetWeather();
	}

	private void OnDisable()
	{
		EventManager.OnUploadVariable -= OnVariableUpload;
		EventManager.OnFinishLoading -= OnFinishLoading;
	}
}
