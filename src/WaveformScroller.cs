using UnityEngine;
using UnityEngine.UI;

public class WaveformScroller : MonoBehaviour
{
    public RectTransform Frame;

    private Image image;
    
    public void OnEnable()
    {
        image = GetComponent<Image>();
    }

    /// <summary>
    /// unitTime 0..1 maps to 0..xEnd. With the image 1000 wide and the frame 400, 0.5 gives -300.
    /// </summary>
    public void ScrollTo(float unitTime)
    {
        var frameRect = RectTransformUtility.CalculateRelativeRectTransformBounds(Frame);
        var size = frameRect.size;
        var currentDimensions = image.rectTransform.sizeDelta;
        
        var xStart = 0f;
        // Due to how rect transforms work, in order to ver scroll to the end, we need to put a negative number
        // kind of awkward considering the size.x is positive, but ah well
        var xEnd = -(currentDimensions.x - size.x);

        image.rectTransform.anchoredPosition = image.rectTransform.localPosition.WithX((int)Mathf.Lerp(xStart, xEnd, unitTime));
    }
}
