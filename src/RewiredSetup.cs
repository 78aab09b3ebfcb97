using UnityEngine;

public class RewiredSetup : MonoBehaviour
{
	/// <summary>
	/// Static, so later scenes with this component don't create a second input manager.
	/// </summary>
	static bool HasLoadedRewired = false;

	void Awake()
	{
		if(HasLoadedRewired == false)
		{
			Instantiate(Resources.Load<GameObject>("RewiredInputManager"));
			HasLoadedRewired = true;
		}
	}
}
