/*
 * Six weather states, each with a Description label; Count follows them, so its value is 6.
 */
using System;

[Serializable]
public enum Weather
{
	[System.ComponentModel.Description("Rainy")]
	Rainy,
	[System.ComponentModel.Description("Cloudy")]
	Cloudy,
	[System.ComponentModel.Description("Sunny")]
	Sunny,
	[System.ComponentModel.Description("Evening")]
	Evening,
	[System.ComponentModel.Description("Night")]
	Night,
	[System.ComponentModel.Description("Late afternoon")]
	LateAfternoon,


	/// <summary>
	/// Not a state: it equals 6, the number of real members.
	/// </summary>
	Count,
}
