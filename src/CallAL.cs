/*
 * Base for the CallALOn* components: Call runs the assigned ActionList asset.
 */
using UnityEngine;
using AC;

public class CallAL : MonoBehaviour
{
	public ActionListAsset ALToRun;
	public void Call(string callReason = "Call")
	{
		AdvGame.RunActionListAsset(ALToRun);
	}
}
