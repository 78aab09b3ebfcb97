/*
 * Sets a TintMap's colour modifier to the colors entry indexed by the global weather value. It
 * falls back to defaultColor when that entry is transparent black, the value of any unset array
 * entry. Events and tinting happen only in play mode, even though the component also runs in the
 * editor.
 */
using UnityEngine;
using AC;

[ExecuteInEditMode]
public class WeatherTint : MonoBehaviour
{
	// Modes
	[SerializeField]
	public Color[] colors = new Color[6];
	public Color defaultColor = new Color(1, 1, 1, 1);

	void ColorTint()
	{
		var weather = GlobalVariables.GetVariable((int)GlobalVar.g_Weather);
		if (weather != null)
		{
			var tintComp = GetComponent<TintMap>();
			// The raw weather integer is the index, e.g. weather 2 uses colors[2], so it must lie
			// within the array.
			tintComp.colorModifier = colors[weather.IntegerValue];
			if (tintComp.colorModifier == new Color(0, 0, 0, 0))
			{
				tintComp.colorModifier = defaultColor;
			}
		}
	}
	public void OnVariableUpload(GVar variable, Variables variables)
	{
		if (variable.label == "g_Weather")
		{
			ColorTint();
		}
	}
	public void OnFinishLoading()
	{
		ColorTint();
	}
	
	private void OnEnable()
	{
		// Guarded because ExecuteInEditMode also calls OnEnable in the editor.
		if (Application.isPlaying)
		{
			EventManager.OnUploadVariable += OnVariableUpload;
			EventManager.OnFinishLoading += OnFinishLoading;
			ColorTint();
		}
	}

	private void OnDisable()
	{
		if (Application.isPlaying)
		{
			EventManager.OnUploadVariable -= OnVariableUpload;
			EventManager.OnFinishLoading -= OnFinishLoading;
		}
	}
}
