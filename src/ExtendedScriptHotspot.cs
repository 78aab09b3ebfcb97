using UnityEngine;
using AC;

/// <summary>
/// The Hotspot is found on this object or a parent; hOwner is null if there is none.
/// </summary>
public class ExtendedScriptHotspot : ExtendedScript
{
	protected Hotspot hOwner;

	public void Start()
	{
		hOwner = GetComponentInParent(typeof(Hotspot)) as Hotspot;
	}
}
