using System.Collections;
using UnityEngine;
using AC;

public static class Extender
{
	/// <summary>
	/// Character says with PC awaiting
	/// </summary>
	/// <param name="_char">The character that must speak</param>
	/// <param name="_string">The line being spoken</param>
	public static IEnumerator GSay(this Char _char, string _string)
	{
		// Only talk if we're not skipping
		if (!ExtendedScript.bSkipping)
			KickStarter.dialog.StartDialog(_char, _string, false);

		// Handle waiting
		while (_char.isTalking && !ExtendedScript.bSkipping)
			yield return new WaitForEndOfFrame();

		// Skip if we want to skip
		if (ExtendedScript.bSkipping)
		{
			// A temporary speech action is used only to run its Skip logic for this speaker.
			ActionSpeech action = ScriptableObject.CreateInstance(typeof(ActionSpeech)) as ActionSpeech;
			action.speaker = _char;
			action.Skip();
		}
	}

	/// <summary>
	/// _bNoBlock is not used; this never waits.
	/// </summary>
	public static void Walk(this Char _char, float x, float y, bool _bNoBlock)
	{
		_char.MoveToPoint(new Vector3(x, y, 0f), false, true);
	}
	public static void Walk(this Char _char, int x, int y, bool _bNoBlock)
	{
		Extender.Walk(_char, Utility.ConvertAGSCoordX(x), Utility.ConvertAGSCoordY(y), _bNoBlock);
	}

	public static IEnumerator Walk(this Char _char, float x, float y)
	{
		_char.MoveToPoint(new Vector3(x, y, 0f), false, true);

		// Handle waiting
		while ((_char.charState == CharState.Move || _char.charState == CharState.Decelerate || _char.IsMovingAlongPath()) && !ExtendedScript.bSkipping)
			yield return new WaitForEndOfFrame();

		// Skip if we want to skip
		if (ExtendedScript.bSkipping)
		{
			// Teleport to the resulting position
			_char.EndPath();
			// Ends the path and any follow, then places the character at the destination facing
			// along the last path segment.
			if(_char is NPC)
			{
				// Also have to do this to properly stop NPCs
				((NPC)_char).StopFollowing();
			}
			Vector3[] positions;
			Vector3 end = new Vector3(x, y, 0f);
			if (SceneSettings.ActInScreenSpace())
			{
				end = AdvGame.GetScreenNavMesh(end);
			}
			if (KickStarter.navigationManager)
			{
				positions = KickStarter.navigationManager.navigationEngine.GetPointsArray(_char.transform.position, end, null);
				KickStarter.navigationManager.navigationEngine.ResetHoles(KickStarter.sceneSettings.navMesh);
			}
			else
			{
				positions = new System.Collections.Generic.List<Vector3> { end }.ToArray();
			}
			int lastIndex = positions.Length - 1;

			// Angle to face
			if (lastIndex > 0)
			{
				_char.SetLookDirection(positions[lastIndex] - positions[lastIndex - 1], true);
			}
			else
			{
				// With a single point, the character faces from its current position to the end.
				_char.SetLookDirection(positions[lastIndex] - _char.transform.position, true);
			}

			// Teleport to fully skip it
			_char.Teleport(positions[lastIndex]);
		}
	}

	public static IEnumerator Walk(this Char _char, int _x, int _y)
	{
		yield return Extender.Walk(_char, Utility.ConvertAGSCoordX(_x), Utility.ConvertAGSCoordY(_y));
	}

	public static void SetPosition(this Char _char, float _x, float _y)
	{
		Vector3 point = new Vector3(_x, _y, 0.0f);
		_char.Teleport(point);
	}

	public static void SetPosition(this Char _char, int _x, int _y)
	{
		Extender.SetPosition(_char, Utility.ConvertAGSCoordX(_x), Utility.ConvertAGSCoordY(_y));
	}
}
