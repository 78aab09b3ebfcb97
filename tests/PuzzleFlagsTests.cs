/*
 * Checks that puzzle flags are stored as bits in global integer variables and are read back both
 * by IsSolved and by the check action. Flags can be set from an action or from their description,
 * and the tests also cover what happens with an unknown description.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using Xunit;

public class PuzzleFlagsTests
{
	[Fact]
	public void SetFlagIsSeenByTheCheckAction()
	{
		TestGame.Start();
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		ActionSetPuzzleFlag set = ScriptableObject.CreateInstance<ActionSetPuzzleFlag>();
		set.PuzzleFlag = (ePuzzleFlag)40;
		ActionIsPuzzleFlagSet check = ScriptableObject.CreateInstance<ActionIsPuzzleFlagSet>();
		check.PuzzleFlag = (ePuzzleFlag)40;
		// The previous action has just set the flag, so this first ending is taken and skips to
		// index 3. Flag(1) at index 2 never runs, which is why flag 1 stays unsolved and flag 62
		// ends up solved.
		check.endings.Add(new ActionEnd { resultAction = ResultAction.Skip, skipAction = 3 });
		check.endings.Add(new ActionEnd(true));
		list.actions = new List<AC.Action> { set, check, TestGame.Flag(1), TestGame.Flag(62) };

		list.Interact();
		TestGame.Frames(5);

		Assert.True(PuzzleFlags.IsSolved(40));
		// Flag 40 lands in variable 3 at bit 40 − 31 = 9, the same offset the description test
		// checks.
		Assert.Equal(1 << 9, GlobalVariables.GetIntegerValue(3));
		Assert.False(PuzzleFlags.IsSolved(1));
		Assert.True(PuzzleFlags.IsSolved(62));
	}

	[Fact]
	public void FlagsAreSetAndTestedByTheirDescription()
	{
		TestGame.Start();

		PuzzleFlags.SetSolved("Fixed Nathan's Drawing");
		PuzzleFlags.SetSolved("eAwareNotTruman");
		// An unknown description goes through SetSolved without throwing, but IsSolved throws on
		// it below.
		PuzzleFlags.SetSolved("No Such Puzzle");

		Assert.True(PuzzleFlags.IsSolved((int)ePuzzleFlag.eFixedDrawing));
		Assert.True(PuzzleFlags.IsSolved("Fixed Nathan's Drawing"));
		Assert.False(PuzzleFlags.IsSolved("Kathy Knows About Truman"));
		Assert.Equal(0, GlobalVariables.GetIntegerValue(2) + GlobalVariables.GetIntegerValue(71));
		Assert.Equal(1 << ((int)ePuzzleFlag.eFixedDrawing - 31), GlobalVariables.GetIntegerValue(3));
		Assert.Throws<System.Exception>(() => PuzzleFlags.IsSolved("No Such Puzzle"));
	}
}
