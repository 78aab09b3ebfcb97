/*
 * Tests the attic padlock. OpenPadlock builds its canvas inactive with four integer digit
 * variables (IDs 0 to 3), a TranslatedImage background and a Padlock that shares one pool of ten
 * sprites and one digit image across all four digits. It then loads the canvas into the Padlock
 * menu and turns it on. Tests turn the digits through menu clicks and check whether the background
 * becomes the unlocked sprite and the attic flag is solved.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PadlockTests
{
	// The padlock on its menu's canvas: the digits in a Variables component, the background image.
	static TranslatedImage OpenPadlock(Sprite open)
	{
		GameObject canvas = new GameObject("Padlock");
		// Inactive until all references are set.
		canvas.SetActive(false);
		Variables digits = canvas.AddComponent<Variables>();
		for (int i = 0; i < 4; i++) digits.vars.Add(new GVar { id = i, type = VariableType.Integer });
		TranslatedImage background = canvas.AddComponent<TranslatedImage>();
		background.Translations = new TranslationImages();
		Padlock padlock = canvas.AddComponent<Padlock>();
		Sprite[] pool = new Sprite[10];
		// All four digits share one pool of ten empty sprite slots and one image.
		padlock.sprPoolOne = padlock.sprPoolTwo = padlock.sprPoolThree = padlock.sprPoolFour = pool;
		padlock.imgDigOne = padlock.imgDigTwo = padlock.imgDigThree = padlock.imgDigFour = new GameObject("Digit").AddComponent<Image>();
		padlock.unlocked = new TranslationImages { english = open };
		padlock.unlockPadLock = canvas.AddComponent<CallAL>();
		// The unlock list solves the attic flag.
		padlock.unlockPadLock.ALToRun = TestGame.FlagList(ePuzzleFlag.eHasUnlockedAttic);
		Menu menu = PlayerMenus.GetMenuWithName("Padlock");
		menu.LoadUnityUI(canvas.AddComponent<Canvas>());
		menu.TurnOn(false);
		TestGame.Frames(1);
		return background;
	}

	// Slot 0 turns a digit up, slot 1 down.
	static void Turn(string button, int times, int slot = 0)
	{
		Menu menu = PlayerMenus.GetMenuWithName("Padlock");
		for (int i = 0; i < times; i++) menu.GetElementWithName(button).ProcessClick(menu, slot, MouseState.SingleClick);
	}

	[Fact]
	public void TurningTheDigitsToTheCodeUnlocksThePadlock()
	{
		TestGame.Start();
		Sprite open = new Sprite();
		TranslatedImage background = OpenPadlock(open);

		// These turns set the right code; the unlock starts a cutscene at once.
		Turn("Button1", 3);
		Turn("Button2", 2);
		Turn("Button3", 1);
		Turn("Button4", 5, 1);
		Assert.Equal(GameState.Cutscene, KickStarter.stateHandler.gameState);
		TestGame.Frames(60);

		Assert.Same(open, background.sprite);
		Assert.True(PuzzleFlags.IsSolved((int)ePuzzleFlag.eHasUnlockedAttic));

		// Closing the unlocked padlock later leaves another running cutscene alone.
		KickStarter.stateHandler.StartCutscene();
		background.gameObject.SetActive(false);
		Assert.Equal(GameState.Cutscene, KickStarter.stateHandler.gameState);
	}

	[Fact]
	public void AWrongCodeStaysLockedAndTheUnlockCanBeSkipped()
	{
		TestGame.Start();
		Sprite open = new Sprite();
		TranslatedImage background = OpenPadlock(open);

		Turn("Button1", 3);
		Turn("Button2", 2);
		Turn("Button3", 1);
		// One turn short on the last digit stays locked and never starts the cutscene.
		Turn("Button4", 4, 1);
		TestGame.Frames(60);
		Assert.NotSame(open, background.sprite);
		Assert.Equal(GameState.Normal, KickStarter.stateHandler.gameState);

		// The missing turn opens the lock; the EndCutscene button skips the unlock, which still
		// sets the sprite and the flag within two frames.
		Turn("Button4", 1, 1);
		Rewired.ReInput.players.GetPlayer(0).SetButton("EndCutscene", true);
		TestGame.Frames(2);
		Assert.Same(open, background.sprite);
		Assert.True(PuzzleFlags.IsSolved((int)ePuzzleFlag.eHasUnlockedAttic));
	}
}
