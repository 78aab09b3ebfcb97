/*
 * Runs a slider puzzle that restores a picture. Six sliders are backed by global variables, and
 * their ranges and start values are randomized only once, guarded by HasSetSliderRanges. Each
 * frame every slider's error drives the picture material. Once all errors are within tolerance, or
 * SlidersDisabled is set, any drag is cancelled and "Sliders aligned" is called once. Whether that
 * call already happened is read from the Printed Lights flag on enable and after each load.
 */
using AC;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PictureAdjustments : CallAL
{
    public int SliderRange = 20;

    public Image Picture;
    public Variables Variables;

    const int sliderCount = 6;
    const int acceptableErrors = 1;

    bool hasRunRestoredCutscene;
    bool isRestored;

    GVar slidersDisabledVar;

    PictureSlider[] sliders;

    public void Start()
    {
        slidersDisabledVar = Variables.GetVariable("SlidersDisabled");

        GVar hasSetSliderRangesVar = Variables.GetVariable("HasSetSliderRanges");

        sliders = new PictureSlider[sliderCount];
        for (int i = 0; i < sliderCount; i++)
        {
            // Slider numbers start at 1 to match the variable names PhotoSlider1 to PhotoSlider6.
            sliders[i] = new PictureSlider(i + 1, Variables);
        }

        if (!hasSetSliderRangesVar.BooleanValue)
        {
            RandomizeSliders();
            hasSetSliderRangesVar.SetValue(1);
        }
    }

    private void RandomizeSliders()
    {
        for (int i = 1; i <= sliders.Length; i++)
        {
            // With SliderRange 20, max is 1 to 19 and min lies 20 below it, so the range always
            // spans zero.
            int max = Random.Range(1, SliderRange);
            int min = max - SliderRange;

            Variables.GetVariable($"PhotoSlider{i}_Max").IntegerValue = max;
            Variables.GetVariable($"PhotoSlider{i}_Min").IntegerValue = min;

            int directionMultiplier = Random.value > 0.5f ? 1 : -1;

            int endValue = Random.Range(4, SliderRange/2) * directionMultiplier;
            int valueInRange;

            // A value past one end wraps in from the other end. For example, max 3, min -17 and
            // endValue 7 give -17 + 4 = -13.
            if (endValue > max)
            {
                valueInRange = min + Mathf.Abs(endValue - max);
            }
            else if (endValue < min)
            {
                valueInRange = max - Mathf.Abs(endValue - min);
            }
            else
            {
                valueInRange = endValue;
            }

            Variables.GetVariable($"PhotoSlider{i}").SetValue(valueInRange);
        }
    }

    public void OnEnable()
    {
        ReadPuzzleState();

        EventManager.OnFinishLoading += ReadPuzzleState;
    }

    void OnDisable()
    {
        EventManager.OnFinishLoading -= ReadPuzzleState;
    }

    private void ReadPuzzleState()
    {
        hasRunRestoredCutscene = PuzzleFlags.IsSolved("Printed Lights");
    }

    public void Update()
    {
        // An error of at most 1 means the whole part of the value is between -2 and 2.
        isRestored = slidersDisabledVar.BooleanValue || sliders.All(x => GetSliderError(x.Value) <= acceptableErrors);

        UpdateImageCleanup();

        // The shader values are set before this check, so only the completion call is limited to
        // play mode.
        if (!Application.isPlaying)
        {
            return;
        }

        // Play cutscene if all sliders are in acceptable range and play cutscene if it didn't yet run
        if (!hasRunRestoredCutscene && isRestored)
        {
            CancelCurrentDrag();

            Call("Sliders aligned");

            hasRunRestoredCutscene = true;
        }
    }

    private static void CancelCurrentDrag()
    {
        var currentInputModule = EventSystem.current.GetComponent<StandaloneInputModule>();
        // Deactivating the module clears its pointer state, so a slider being dragged stops
        // following the pointer.
        currentInputModule.DeactivateModule();
    }

    private void UpdateImageCleanup()
    {
        for (int i = 0; i < sliders.Length; i++)
        {
            float value = 0;

            // Only apply changes to the image, during the puzzle
            if (!isRestored)
            {
                // A value of -9 gives error 8, and 8 / 20 = 0.4. Once restored, every parameter is
                // 0.
                value = (float)GetSliderError(sliders[i].Value) / SliderRange;
            }

            Picture.material.SetFloat($"_Puzzle{i + 1}", value);
        }
    }
    /// <summary>
    /// Returns the absolute whole part minus 1, never below 0, so -1, 0 and 1 all count as no
    /// error. The last return is reached only for 0, where Min(0, 1) is 0.
    /// </summary>
    private static int GetSliderError(float value)
    {
        int original = Mathf.Abs((int)value);

        if (original > 0)
        {
            return Mathf.Max(0, original - 1);
        }

        return Mathf.Min(0, original + 1);
    }
}

/// <summary>
/// Gives typed access to one slider's value, min and max global variables. Each getter and setter
/// reads or writes the variable directly.
/// </summary>
public class PictureSlider
{
    private readonly GVar valueVariable;
    private readonly GVar minVariable;
    private readonly GVar maxVariable;

    public int Value
    {
        get => valueVariable.IntegerValue;
        set => valueVariable.IntegerValue = value;
    }

    public int Min
    {
        get => minVariable.IntegerValue;
        set => minVariable.IntegerValue = value;
    }

    public int Max
    {
        get => maxVariable.IntegerValue;
        set => maxVariable.IntegerValue = value;
    }

    public PictureSlider(int number, Variables variables)
    {
        valueVariable = variables.GetVariable($"PhotoSlider{number}");
        minVariable = variables.GetVariable($"PhotoSlider{number}_Min");
        maxVariable = variables.GetVariable($"PhotoSlider{number}_Max");
    }
}
