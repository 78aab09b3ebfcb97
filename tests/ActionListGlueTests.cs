using System.Collections.Generic;
using AC;
using UnityEngine;
using Xunit;

public class ActionListGlueTests
{
	[Fact]
	public void ASequenceRunsItsFirstBranchOnceThenTheOther()
	{
		TestGame.Start();
		new GameObject("LocalVariables").AddComponent<LocalVariables>().localVars.Add(new GVar { id = 3, type = VariableType.Integer });
		CallAL caller = new GameObject("Caller").AddComponent<CallAL>();
		caller.ALToRun = TestGame.FlagList((ePuzzleFlag)40);
		ActionDoOnce once = ScriptableObject.CreateInstance<ActionDoOnce>();
		once.variableID = 3;
		once.endings.Add(new ActionEnd());
		once.endings.Add(new ActionEnd { resultAction = ResultAction.Skip, skipAction = 3 });
		ActionSetMenuLabel label = ScriptableObject.CreateInstance<ActionSetMenuLabel>();
		label.menuName = "DisplayBottom";
		label.elementName = "TextBottom";
		label.label = "First visit";
		ActionExecuteSendMessage send = ScriptableObject.CreateInstance<ActionExecuteSendMessage>();
		send.ScriptObject = caller.gameObject;
		send.MethodName = "Call";
		send.endings.Add(new ActionEnd(true));
		ActionList list = new GameObject("Sequence").AddComponent<ActionList>();
		list.actions = new List<AC.Action> { once, label, send, TestGame.FlagList((ePuzzleFlag)62).actions[0] };

		list.Interact();
		TestGame.Frames(5);
		Assert.Equal("First visit", (PlayerMenus.GetElementWithName("DisplayBottom", "TextBottom") as MenuLabel).label);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.False(PuzzleFlags.IsSolved(62));

		list.Interact();
		TestGame.Frames(5);
		Assert.True(PuzzleFlags.IsSolved(62));
	}
}
