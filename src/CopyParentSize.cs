/*
 * On each OnGUI call, copies the parent RectTransform's sizeDelta width, height or both onto this
 * object's RectTransform, keeping any axis that is not copied; it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CopyParentSize : MonoBehaviour
{
	public bool CopyWidth;
	public bool CopyHeight;
	
	private RectTransform parentRect;
	private RectTransform thisRect;
	
	void Start ()
	{
		parentRect = transform.parent.GetComponent<RectTransform>();
		thisRect = transform.GetComponent<RectTransform>();
	}
	
	private void OnGUI()
	{
		float width = thisRect.sizeDelta.x;
		float height = thisRect.sizeDelta.y;

		if (CopyWidth)
		{
			width = parentRect.sizeDelta.x;
		}

		if (CopyHeight)
		{
			height = parentRect.sizeDelta.y;
		}
		
		thisRect.sizeDelta = new Vector2(width, height);
	}
}
