using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class TextEntryTests
{
	[Fact]
	public void TypedTextGoesIntoTheGlobalVariable()
	{
		TestGame.Start();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject field = new GameObject("Name");
		field.SetActive(false);
		field.AddComponent<CustomInputField>();
		field.AddComponent<InputToVariable>().GlobalVariableId = 8;
		field.SetActive(true);
		TestGame.Frames(1);

		EventSystem.current.SetSelectedGameObject(field);
		TestGame.Frames(1);
		Input.inputString = "Kathy";
		TestGame.Frames(1);

		Assert.Equal("Kathy", GlobalVariables.GetStringValue(8));
	}
}
