using AC;
using UnityEngine;

/// <summary>
/// Shifts a menu sideways by half the width lost when the aspect is narrower than 16:9. Worked
/// example: at 4:3, 1.333 * 240 = 320, so 428 - 320 = 108 and the shift is 54.
/// </summary>
[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
public class AutoAlignAspect : MonoBehaviour
{
	[SerializeField]
	public enum Align { AlignDownLeft, AlignDownRight, AlignUpLeft, AlignUpRight };
	private float m_OrgX;
	public Align m_Align;

	/// <summary>
	/// Call this after moving the element by hand, otherwise the next Update snaps it back to the
	/// old x.
	/// </summary>
	public void RefreshOrgOffset()
    {
		// set the original x position.
		this.m_OrgX = this.gameObject.GetComponent<RectTransform>().anchoredPosition.x;
    }

	void Awake()
	{
		RefreshOrgOffset();
	}

    void Start()
    {
		// Like Update, only in play mode, so the editor never saves a shifted position.
		if (Application.isPlaying)
			UpdateAspect();
    }

	// we need to do this in UPDATE as anchoring will constantly be running.
	// you can't use anchor from game manager as it will only run once, in the Game Manager's awake function, which will not work for building dialogue menu since it gets run within a scene.
	// Do not run anchoring inside the editor. it will simply mess up the positions and make them drift in weird directions.
	// favour using anchors in prefab setup. we mainly use it in this script to align ac menus that are instantiated within scene.
    public void Update()
    {
		// anchoring only works inside play mode.
		if (Application.isPlaying)
        {
			UpdateAspect();
		}
    }

    private void UpdateAspect()
	{
		// grab the current aspect ratio and our target aspect ratio
		// NOTE: Even though this is in Screen, MinigameCamera Awake will update this to the appropriate height and width
		var aspect = CustomCamera2D.GetAspectRatio(false);

		// Grab out current rect
		var rect = this.gameObject.GetComponent<RectTransform>();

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
			var xLoss = 428 - adjustmentX;

            // Right-aligned elements move the opposite way, toward the centre from the right edge.
            if (m_Align == Align.AlignDownRight || m_Align == Align.AlignUpRight)
            {
				// swap the order of diff
				xLoss = -xLoss;
			}

			// The offset is always worked out from the stored original x rather than the current
			// one, so running it every frame never builds up drift.
			rect.anchoredPosition = new Vector2(this.m_OrgX + xLoss / 2, rect.anchoredPosition.y);
		} else
        {
			// reset the anchored position
			// Assumes we're on 16:9
			rect.anchoredPosition = new Vector2(this.m_OrgX, rect.anchoredPosition.y);
		} 
	}
}
