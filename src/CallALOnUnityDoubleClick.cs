/*
 * Runs the assigned ActionList asset when the UI pointer click count reaches two or more.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using AC;

public class CallALOnUnityDoubleClick : CallAL , IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.clickCount >= 2)
		{
			Call("Double clicked " + name);
		}
	}
}
