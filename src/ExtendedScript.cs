using UnityEngine;
using AC;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base for scripted sequences; the static bSkipping aborts the waits, walks and speech of the
/// running script.
/// </summary>
public class ExtendedScript : MonoBehaviour
{
	protected Char cKathy;

	public static bool bSkipping = false;

	private Action caller;

	protected Char GetChar(string _Name, bool _bIgnoreError = false)
	{
		GameObject charObject = GameObject.Find(_Name);
		if (charObject)
		{
			Component charComponent = charObject.GetComponent(typeof(Char)) as Char;
			if (charComponent)
			{
				return charObject.GetComponent(typeof(Char)) as Char;
			}
			else if(!_bIgnoreError)
				Debug.LogError("ERROR: Couldn't find character component in \"" + _Name + "\". Make sure this game object is a correct character prefab.");
		}
		else if(!_bIgnoreError)
			Debug.LogError("ERROR: Couldn't find character \"" + _Name + "\". Make sure the prefab is instantiated in the scene.");

		return null;
	}

	protected void StartSkipBlock()
	{
		KickStarter.stateHandler.StartCutscene();
	}

	protected void EndSkipBlock()
	{
		KickStarter.stateHandler.EndCutscene();
	}

	public static IEnumerator Wait(float _WaitTime)
	{
		// Counts the frame times down and stops at once when a skip starts.
		while (bSkipping == false && _WaitTime > 0)
		{
			_WaitTime -= Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// Wait for the specified amount of Ticks, as per AGS's definition.
	/// </summary>
	/// <param name="_AGSTicks">The amount of ticks to wait</param>
	public static IEnumerator Wait(int _AGSTicks)
	{
		// Treats 40 ticks as one second, so 80 ticks wait 2 s.
		yield return ExtendedScript.Wait(_AGSTicks / 40f);
	}

	/// <summary>
	/// Marks the calling action as running until Finish; the script must end with Finish or the
	/// action never completes.
	/// </summary>
	protected void Execute(IEnumerator Func, Action _Caller)
	{
		caller = _Caller;
		caller.isRunning = true;

		cKathy = GetChar("CharKathy", true);

		StartCoroutine(Func);
	}

	protected IEnumerator Finish()
	{
		caller.isRunning = false;
		// Resets the skip flag so the next script plays normally.
		bSkipping = false;
		yield return null;
	}

    public void OnSkip()
    {
		bSkipping = true;
    }
}
