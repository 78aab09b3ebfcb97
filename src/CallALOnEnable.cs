/*
 * Runs the assigned ActionList asset every time this component is enabled.
 */
using UnityEngine;

public class CallALOnEnable : CallAL
{
	public void OnEnable()
	{
		Call();
	}
}
