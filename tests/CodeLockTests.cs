/*
 * Checks a two-digit code lock. The manager shows each digit's start code through the matching
 * sprite, step messages change one digit at a time, and the unlock list runs once every digit
 * equals the solution.
 */
using AC;
using UnityEngine;
using Xunit;

public class CodeLockTests
{
	[Fact]
	public void SteppingTheDigitsToTheSolutionRunsTheUnlockList()
	{
		TestGame.Start();
		Sprite[] sprites = new Sprite[10];
		for (int i = 0; i < 10; i++) sprites[i] = new Sprite();
		GameObject codeLock = new GameObject("CodeLock");
		// The lock stays inactive until its digits, codes and unlock list are assigned, so the
		// manager starts with all of them set.
		codeLock.SetActive(false);
		CodeLockNumber[] digits = new CodeLockNumber[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject digit = new GameObject("Digit" + i);
			digit.transform.SetParent(codeLock.transform);
			digits[i] = digit.AddComponent<CodeLockNumber>();
			digits[i].m_NumberRenderer = digit.AddComponent<SpriteRenderer>();
			digits[i].m_NumberSprites = sprites;
			digit.AddComponent<CodeLockStepper>().m_CodeLockNumber = digits[i];
		}
		CodeLockManager manager = codeLock.AddComponent<CodeLockManager>();
		manager.m_CodeLockNumbers = digits;
		manager.m_StartCode = new[] { 5, 0 };
		manager.m_Solution = new[] { 6, 9 };
		manager.m_OnUnlock = TestGame.FlagList(ePuzzleFlag.eHasUnlockedAttic);
		codeLock.SetActive(true);
		TestGame.Frames(1);
		Assert.Same(sprites[5], digits[0].m_NumberRenderer.sprite);

		TestGame.Send(digits[0].gameObject, "CodeLockStepIncrease");
		Assert.Same(sprites[6], digits[0].m_NumberRenderer.sprite);
		Assert.False(PuzzleFlags.IsSolved((int)ePuzzleFlag.eHasUnlockedAttic));

		// Stepping 0 down gives 9, wrapping round. The attic flag is set only when both digits
		// reach 6 and 9; after the first step alone it was not.
		TestGame.Send(digits[1].gameObject, "CodeLockStepDecrease");
		Assert.Same(sprites[9], digits[1].m_NumberRenderer.sprite);
		Assert.True(PuzzleFlags.IsSolved((int)ePuzzleFlag.eHasUnlockedAttic));
	}
}
