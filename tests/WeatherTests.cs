/*
 * Tests that scene objects follow the weather global variable and that actions branch on weather
 * and day. WeatherEffect, WeatherCheck and WeatherTint each follow g_Weather and are expected to
 * update as soon as the variable is set. The action test runs a built ActionList and checks which
 * sprite it left on a marker.
 */
using System.Collections.Generic;
using AC;
using PowerTools;
using UnityEngine;
using Xunit;

public class WeatherTests
{
	[Fact]
	public void SceneFollowsTheWeatherVariable()
	{
		TestGame.Start();
		GlobalVariables.SetIntegerValue((int)GlobalVar.g_Weather, (int)Weather.Rainy);
		GameObject scene = new GameObject("Scene");
		// Each object is switched on only after its fields are set, so it starts with its weather,
		// sprites and colours in place.
		scene.SetActive(false);
		WeatherEffect rain = scene.AddComponent<WeatherEffect>();
		rain.weatherCondition = Weather.Rainy;
		rain.sprite = new Sprite { name = "rain" };
		rain.animClip = new AnimationClip { length = 1f, isLooping = true };
		WeatherCheck check = new GameObject("Background", typeof(SpriteRenderer)).AddComponent<WeatherCheck>();
		check.gameObject.SetActive(false);
		check.Rainy = new Sprite { name = "rainy" };
		check.Default = new Sprite { name = "default" };
		WeatherTint tint = new GameObject("Tint", typeof(TintMap)).AddComponent<WeatherTint>();
		tint.gameObject.SetActive(false);
		tint.colors[(int)Weather.Rainy] = Color.blue;
		scene.SetActive(true);
		check.gameObject.SetActive(true);
		tint.gameObject.SetActive(true);
		TestGame.Frames(2);

		// The test never adds this renderer or the SpriteAnim, yet expects both on the
		// WeatherEffect's object.
		Assert.True(scene.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("rain", scene.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(scene.GetComponent<SpriteAnim>().IsPlaying(rain.animClip));
		Assert.Equal("rainy", check.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(Color.blue, tint.GetComponent<TintMap>().colorModifier);

		// Another weather: the rain stops, a missing sprite or colour falls back to the default.
		GlobalVariables.SetIntegerValue((int)GlobalVar.g_Weather, (int)Weather.Night);
		// No frames run between setting the variable and these asserts, so the objects react to
		// the change itself.
		Assert.False(scene.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("default", check.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(tint.defaultColor, tint.GetComponent<TintMap>().colorModifier);
	}

	[Fact]
	public void SwitchesBranchOnWeatherAndDay()
	{
		TestGame.Start();
		SpriteRenderer marker = new GameObject("Marker").AddComponent<SpriteRenderer>();
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		ActionWeatherSwitch weather = ScriptableObject.CreateInstance<ActionWeatherSwitch>();
		ActionDaySwitch day = ScriptableObject.CreateInstance<ActionDaySwitch>();
		for (int i = 0; i < 6; i++)
		{
			// Every weather ending skips to action 1, the day switch, except Evening, which jumps
			// to action 7, the evening sprite; day ending i jumps to action 2 + i.
			weather.endings.Add(new ActionEnd { resultAction = ResultAction.Skip, skipAction = 1 });
			day.endings.Add(new ActionEnd { resultAction = ResultAction.Skip, skipAction = 2 + i });
		}
		weather.endings[(int)Weather.Evening].skipAction = 2 + 5;
		list.actions = new List<AC.Action> { weather, day };
		for (int i = 0; i < 6; i++)
		{
			ActionSetSprite set = ScriptableObject.CreateInstance<ActionSetSprite>();
			set.spriteRendererOb = marker.gameObject;
			set.sprite = new Sprite { name = i < 5 ? "day " + (i + 1) : "evening" };
			set.endings.Add(new ActionEnd(true));
			list.actions.Add(set);
		}

		// Global variable 0 feeds the day switch, and day 3 is expected to land on the "day 3" set
		// action.
		GlobalVariables.SetIntegerValue(0, 3);
		list.Interact();
		TestGame.Frames(3);
		Assert.Equal("day 3", marker.sprite.name);

		GlobalVariables.SetIntegerValue((int)GlobalVar.g_Weather, (int)Weather.Evening);
		list.Interact();
		TestGame.Frames(3);
		Assert.Equal("evening", marker.sprite.name);

		// A day outside 1..5 stops the list.
		GlobalVariables.SetIntegerValue((int)GlobalVar.g_Weather, (int)Weather.Sunny);
		GlobalVariables.SetIntegerValue(0, 6);
		// Clearing the sprite first means a null afterwards shows that no set action ran.
		marker.sprite = null;
		list.Interact();
		TestGame.Frames(3);
		Assert.Null(marker.sprite);
	}
}
