using System.Collections.Generic;
using AC;
using UnityEngine;

/// <summary>
/// Pins anchor and pivot to the chosen corner, then places the element at Offset mirrored for that
/// corner, plus the narrow-aspect shift.
/// </summary>
[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
public class AutoAlignAspectWithPivot : MonoBehaviour
{
	[SerializeField]
	public enum Align { AlignDownLeft, AlignDownRight, AlignUpLeft, AlignUpRight };
	public Align align;
    public Vector2 Offset;

	private RectTransform                rect;
	/// <summary>
	/// Each corner maps to the anchor and pivot value of that corner.
	/// </summary>
	private Dictionary<Align, Vector2> pivots = new Dictionary<Align, Vector2>
	{
		{ Align.AlignDownLeft, new Vector2(0f, 0f) },
		{ Align.AlignDownRight, new Vector2(1f, 0f) },
		{ Align.AlignUpLeft, new Vector2(0f, 1f) },
		{ Align.AlignUpRight, new Vector2(1f, 1f) },
	};

	/// <summary>
	/// rect is set only here. Update before Start never runs in Unity, but in edit mode Update
	/// needs Start to have run.
	/// </summary>
	private void Start()
	{
		this.rect = base.gameObject.GetComponent<RectTransform>();

		this.UpdateAspect();
	}

	// we need to do this in UPDATE as anchoring will constantly be running.
	// you can't use anchor from game manager as it will only run once, in the Game Manager's awake function, which will not work for building dialogue menu since it gets run within a scene.
	// favour using anchors in prefab setup. we mainly use it in this script to align ac menus that are instantiated within scene.
	public void Update()
	{
		this.UpdateAspect();
	}

	/// <summary>
	/// Anchor and pivot are set again every frame, so changing align in the inspector takes effect
	/// right away.
	/// </summary>
	private void UpdateAspect()
	{
		// set anchor and pivot
        rect.anchorMin = rect.anchorMax = rect.pivot = this.pivots[this.align];

		// grab the current aspect ratio and our target aspect ratio
		// NOTE: Even though this is in Screen, MinigameCamera Awake will update this to the appropriate height and width
		var aspect = CustomCamera2D.GetAspectRatio(false);

		// check our current aspect ratio to determine if we should modify this
		if (aspect < AspectHelper.Aspect16by9 && !AspectHelper.IsAspect16by9())
		{
            // how to align the dialogue so that it will always be in view
            // even when the aspect is less that 16:9
            // 728x428
            // We need to know the camera's ORIGINAL width in terms of pixels, (ORIGINAL_DEFAULT)480x270 > may not neccesarily be referenced as the camera would be stretched, NOTE: the referencedPixelsPerUnit has already adjusted to the scaled value earlier so we don't need to use this reference again.
            // Then we need to find to the CURRENT width in terms of pixels (CURRENT) - 405x240

            // we need to find the USER'S height.
            var adjustmentX = aspect * 240;
            // So we need to determine how much the width's being cut by.
            var diff = 428 - adjustmentX;

			// swap the order of diff if these values are right or down
			if (this.align == Align.AlignDownRight || this.align == Align.AlignUpRight)
			{
				// Worked example: at 4:3 with a right-side align, diff = -108, so the element
				// moves 54 to the left.
				diff = -diff;
			}

			this.UpdatePosition(diff / 2);
		}
		else
		{
			// Assumes we're on 16:9
			this.UpdatePosition(0f);
		} 
	}

	private void UpdatePosition(float diffX)
    {
        // update the Rect positions 
        // assumes we're on 16:9
        var x = AlignOffset(Offset.x, this.rect.pivot.x) + diffX;
		var y = AlignOffset(Offset.y, this.rect.pivot.y);

        this.rect.anchoredPosition = new Vector2(x, y);
    }

    /// <summary>
    /// Offsets point inward from the corner. With a pivot of 1, a positive offset moves the element
    /// left or down.
    /// </summary>
    private float AlignOffset(float offset, float pivotValue)
    {
		// invert the value depending on the desired pivot
        return offset * (pivotValue > 0 ? -1 : 1);
    }
}
