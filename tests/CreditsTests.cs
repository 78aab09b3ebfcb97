/*
 * Runs the credits through a waitable-script action and checks what the Credits menu shows over
 * time; it also checks that CreditsParser rejects wrong headers. Labels reads the label of every
 * element currently in the Credits menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreditsTests
{
	/// <summary>
	/// An empty Section or Title cell continues the previous one, so Bob is listed under Director.
	/// A '[' in the Lines column is shown as a line break, as with Cid[Dee.
	/// </summary>
	const string Csv = "Section,Title,Lines\nStudio,Director,Ann\n,,Bob\n,Music,Cid[Dee\nThanks,Players,You\n";

	static List<string> Labels() => PlayerMenus.GetMenuWithName("Credits").elements.Select(e => ((MenuLabel)e).label).ToList();

	[Fact]
	public void CreditsShowEachSectionAndClicksSkipToTheEnd()
	{
		TestGame.Start();
		GameObject panel = new GameObject("Panel", typeof(CanvasGroup));
		GameObject credit = new GameObject("Credit");
		TestGame.Child(credit, "Text", typeof(Text));
		CreditsPresenter presenter = new GameObject("Credits").AddComponent<CreditsPresenter>();
		presenter.CSVFile = new TextAsset(Csv);
		presenter.CreditPrefab = presenter.NamePrefab = credit;
		presenter.ParentPanel = panel.transform;
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		ActionExecuteWaitableScript run = ScriptableObject.CreateInstance<ActionExecuteWaitableScript>();
		run.WaitableScript = presenter;
		run.willWait = true;
		list.actions = new List<AC.Action> { run, TestGame.Flag(4) };
		TestGame.Frames(1);

		list.Interact();
		// After 300 frames the first section is showing and the panel is fully opaque.
		TestGame.Frames(60 * 5);
		Assert.Equal(new[] { "Director", "Ann", "Bob", "Music", "Cid\nDee" }, Labels());
		Assert.Equal(1f, panel.GetComponent<CanvasGroup>().alpha);

		// A mouse press moves on to the next section. Because the action waits on the presenter,
		// flag 4 is set only once the credits have ended and the menu is empty.
		Input.mousePressed[0] = true;
		TestGame.Frames(60);
		Assert.Equal(new[] { "Players", "You" }, Labels());
		Assert.False(PuzzleFlags.IsSolved(4));

		TestGame.Frames(60 * 10);
		Assert.Empty(Labels());
		Assert.True(PuzzleFlags.IsSolved(4));
	}

	[Fact]
	public void WrongHeadersAreRejected()
	{
		// A header of Section,Name,Lines instead of Section,Title,Lines makes Parse throw.
		Assert.Throws<Exception>(() => new CreditsParser().Parse(new TextAsset("Section,Name,Lines\nA,B,C\n")));
	}
}
