using System;
using System.Collections.Generic;

/// <summary>
/// Puzzle flags stored as bits in integer global variables 2, 3 and 71, with 31 flags each in the
/// first two.
/// </summary>
public static class PuzzleFlags
{
	public static List<string> GetLabels()
	{
		List<string> list = new List<string>();
		// Assumes ePuzzleFlag defines values 0-63.
		for(int i = 0; i < 64; i++)
		{
            list.Add(Utility.GetEnumDesc((ePuzzleFlag)i));
		}
		return list;
	}

	public static void SetSolved(string puzzleName)
	{
		List<string> puzzleList = GetLabels();
		for(int i = 0; i < puzzleList.Count; i++)
		{
			if (puzzleList[i] == puzzleName)
				SetSolved(i);
		}
	}
	public static void SetSolved(int puzzleFlag)
	{
		int PuzzleFlag1 = AC.GlobalVariables.GetIntegerValue(2, true);
		int PuzzleFlag2 = AC.GlobalVariables.GetIntegerValue(3, true);
		int PuzzleFlag3 = AC.GlobalVariables.GetIntegerValue(71, true);

		// Flags 0-30 go to var 2, 31-61 to var 3, and 62 and up to var 71; for example flag 40 is
		// bit 9 of var 3. The sign bit is never used.
		if (puzzleFlag < 31)
			AC.GlobalVariables.SetIntegerValue(2, PuzzleFlag1 | (1 << puzzleFlag), true);
		else if (puzzleFlag < 62)
			AC.GlobalVariables.SetIntegerValue(3, PuzzleFlag2 | (1 << (puzzleFlag - 31)), true);
		else
			AC.GlobalVariables.SetIntegerValue(71, PuzzleFlag3 | (1 << (puzzleFlag - 62)), true);
	}

	public static bool IsSolved(string name)
	{
		List<string> puzzleList = GetLabels();
		for(int i = 0; i < puzzleList.Count; i++)
		{
			if (puzzleList[i] == name)
				return IsSolved(i);
		}

        // Unlike SetSolved, which ignores unknown names, an unknown name here throws.
        throw new Exception("Puzzle " + name + " doesn't exist!");
	}
	public static bool IsSolved(int puzzleFlag)
	{
		int PuzzleFlag1 = AC.GlobalVariables.GetIntegerValue(2, true);
		int PuzzleFlag2 = AC.GlobalVariables.GetIntegerValue(3, true);
		int PuzzleFlag3 = AC.GlobalVariables.GetIntegerValue(71, true);

		bool result;
		if (puzzleFlag < 31)
			result = (PuzzleFlag1 & (1 << puzzleFlag)) > 0;
		else if (puzzleFlag < 62)
			result = (PuzzleFlag2 & (1 << (puzzleFlag - 31))) > 0;
		else
			result = (PuzzleFlag3 & (1 << (puzzleFlag - 62))) > 0;

		return result;
	}

}
