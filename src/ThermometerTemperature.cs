/*
 * Moves a UI element's top edge to show forest progress. The target is ForestProgress, floored at
 * 0, plus 1 while the player is near the target exit, and the shown value eases toward it at
 * ProgressPerSecond. On enable and after each load, it jumps straight to the target.
 */
using AC;
using UnityEngine;

public class ThermometerTemperature : MonoBehaviour
{
    public float ZeroPoint;
    public float OffsetPerProgressPoint;
    public float ProgressPerSecond;

    private RectTransform rectTransform;
    private GVar forestProgress;
    private float targetProgress;
    private float currentProgress;
    private GVar kathyIsCloseToExit;

    void OnEnable()
    {
        rectTransform = GetComponent<RectTransform>();
        forestProgress = GlobalVariables.GetVariable("ForestProgress");
        kathyIsCloseToExit = GlobalVariables.GetVariable("KathyIsCloseToTargetExit");

        EventManager.OnFinishLoading += SetTemperature;
        SetTemperature();
    }

    void OnDisable()
    {
        // Matches the subscription made in OnEnable, so a disabled thermometer stops reacting to
        // loads.
        EventManager.OnFinishLoading -= SetTemperature;
    }

    private void SetTemperature()
    {
        UpdateTargetProgress();
        currentProgress = targetProgress;
        
        UpdateCurrentProgress();
    }

    void Update()
    {
        UpdateTargetProgress();
        UpdateCurrentProgress();
    }

    private void UpdateTargetProgress()
    {
        targetProgress = Mathf.Max(0, forestProgress.IntegerValue) + (kathyIsCloseToExit.BooleanValue ? 1 : 0);
    }

    private void UpdateCurrentProgress()
    {
        currentProgress = Mathf.MoveTowards(currentProgress, targetProgress, ProgressPerSecond * Time.deltaTime);
        SetYOffset(-currentProgress);
    }

    private void SetYOffset(float offset)
    {
        // With ZeroPoint 10, OffsetPerProgressPoint 5 and progress 3, the top offset becomes 10 -
        // 15 = -5.
        rectTransform.offsetMax = new Vector2(
            rectTransform.offsetMax.x,
            ZeroPoint + offset * OffsetPerProgressPoint);
    }
}
