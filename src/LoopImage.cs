using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs in the editor too, so the tiling shows without entering play mode.
/// </summary>
[ExecuteInEditMode]
//used to extend randomimages and fill white instead of clamping
public class LoopImage : MonoBehaviour
{
    private RawImage image;
    private RectTransform rect;

    // Use this for initialization
    public void Start()
    {
        image = GetComponent<RawImage>();

        rect = GetComponent<RectTransform>();
    }

    public void OnGUI()
    {
        // Recalculates only once per GUI frame, in the Layout pass.
        if (Event.current.type != EventType.Layout)
            return;

        //object of type "Vector3"
        //X -> X Position, Y -> Y Position, Z -> Z Position in world-space
        //Gets the real size when used with a parent object (Lossy scaling of parent included)
        var size = RectTransformUtility.CalculateRelativeRectTransformBounds(rect).size;

        //object of type "rect"
        //variable to store rect transformations
        var newRect = new Rect(image.uvRect);

        //apply modifications to the height value
        newRect.height = size.y / image.texture.height;

        //apply modifications to the rect of RawImage
        image.uvRect = newRect;
    }
}
