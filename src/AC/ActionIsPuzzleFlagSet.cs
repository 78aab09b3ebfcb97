/*
 * Branches on whether the puzzle in PuzzleFlag is solved, passing the flag's enum value as an int
 * to PuzzleFlags.IsSolved. It takes socket 0 if solved and socket 1 if not.
 */
using UnityEngine;
using AC;
using System.Collections.Generic;

namespace AC
{
	[System.Serializable]
	public class ActionIsPuzzleFlagSet : ActionCheckMultiple
	{
		public ePuzzleFlag PuzzleFlag;
		
		// Constructor
		public ActionIsPuzzleFlagSet ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Variable;
			title = "Puzzles/Has Solved?";
			description = "Checks if a puzzle has been solved.";
			numSockets = 2;
		}
		
		
		override public float Run ()
		{
			return 0f;
		}
		
		
		public override ActionEnd End (List<Action> actions)
		{
			bool solved = PuzzleFlags.IsSolved ((int)PuzzleFlag);
			return (ProcessResult ((solved) ? 0 : 1, actions));
		}
		
		

	}

}
