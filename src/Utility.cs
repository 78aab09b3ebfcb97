using System;
using System.ComponentModel;
using System.Globalization;
using AC;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared helpers for enums, numbers, platform and screen checks.
/// </summary>
public static class Utility
{
	/// <summary>
	/// The value's Description text, or its name when it has none.
	/// </summary>
	public static string GetEnumDesc(Enum _Value)
	{
		var field = _Value.GetType().GetField(_Value.ToString());
		var desc = field != null ? Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute : null;
		return desc != null ? desc.Description : _Value.ToString();
	}

	public static bool FastFloatApproximate(float _A, float _B, float _Threshold)
	{
		return Mathf.Abs(_A - _B) <= _Threshold;
	}

	public static bool IsMobileBuild()
	{
		return Application.isMobilePlatform;
	}

	/// <summary>
	/// A mobile screen under 7 inches across, which gets the big UI.
	/// </summary>
	public static bool IsDevicePhoneSize
	{
		get
		{
			if (!IsMobileBuild() || Screen.dpi <= 0f)
				return false;

			float inchesX = Screen.width / Screen.dpi;
			float inchesY = Screen.height / Screen.dpi;
			return Mathf.Sqrt(inchesX * inchesX + inchesY * inchesY) < 7f;
		}
	}

	/// <summary>
	/// AGS pixels count from the top left of the native screen; the scene has one unit per pixel
	/// with its origin at the screen's centre.
	/// </summary>
	public static float ConvertAGSCoordX(int _X)
	{
		return _X - CustomCamera2D.NativeResX / 2f;
	}

	public static float ConvertAGSCoordY(int _Y)
	{
		return CustomCamera2D.NativeResY / 2f - _Y;
	}

	/// <summary>
	/// Moves the position sideways so the whole text stays inside the canvas camera's view.
	/// </summary>
	public static Vector3 GetScreenClampedPosition(Text _Text, Vector3 _Position)
	{
		Camera cam = _Text.canvas.worldCamera;
		float halfText = _Text.preferredWidth / 2f;
		float centre = cam ? cam.transform.position.x : Screen.width / 2f;
		float halfView = cam ? cam.orthographicSize * cam.aspect : Screen.width / 2f;
		_Position.x = Mathf.Clamp(_Position.x, centre - halfView + halfText, centre + halfView - halfText);
		return _Position;
	}

	/// <summary>
	/// Marks the tutorial hint held in the boolean global variable of that name as done.
	/// </summary>
	public static void TutorialTrigger(string _Tutorial)
	{
		GVar tutorial = GlobalVariables.GetVariable(_Tutorial);
		if (tutorial != null)
			tutorial.BooleanValue = true;
	}

	/// <summary>
	/// Short date and time in the format of the game's current language.
	/// </summary>
	public static string GetTimeInLanguageFormat(this DateTime _Time)
	{
		string culture;
		switch (Options.GetLanguageName())
		{
			case "German": culture = "de-DE"; break;
			case "French": culture = "fr-FR"; break;
			case "Spanish": culture = "es-ES"; break;
			case "Italian": culture = "it-IT"; break;
			case "Polish": culture = "pl-PL"; break;
			case "Russian": culture = "ru-RU"; break;
			case "Brazilian Portuguese": culture = "pt-BR"; break;
			case "Chinese": culture = "zh-CN"; break;
			default: culture = "en-US"; break;
		}
		return _Time.ToString("g", CultureInfo.GetCultureInfo(culture));
	}
}
