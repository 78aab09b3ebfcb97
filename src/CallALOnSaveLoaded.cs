/*
 * Runs the assigned ActionList asset after each save finishes loading, while enabled.
 */
using AC;

public class CallALOnSaveLoaded : CallAL
{
	void OnEnable()
	{
		EventManager.OnFinishLoading += OnSaveLoaded;
	}

	void OnDisable()
	{
		EventManager.OnFinishLoading -= OnSaveLoaded;
	}

	void OnSaveLoaded()
	{
		Call("Save loaded");
	}
}
