/*
 * Counts seconds from enable. Once TimeUntilCall is reached, and no cutscene is running when
 * StopDuringCutscenes is set, it closes any "DefaultConversation", runs the cutscene and
 * deactivates its own GameObject.
 */
using UnityEngine;
using AC;

public class CallALOnTimer : MonoBehaviour
{
	public Cutscene ALToRun;
	public float TimeUntilCall;
	public bool StopDuringCutscenes;
	float CurrentTimer;

	public void OnEnable()
	{
		CurrentTimer = 0;
	}

	public void Update()
	{
		CurrentTimer += Time.deltaTime;

		if (CurrentTimer >= TimeUntilCall)
		{
			if (!StopDuringCutscenes || KickStarter.stateHandler.gameState != GameState.Cutscene)
			{
				CurrentTimer = 0;
				KillDialogue();
				ALToRun.Interact();

				gameObject.SetActive(false);
			}
		}
	}

	public void ResetTimer()
	{
		OnEnable();
	}

	public void KillDialogue()
	{

		var go = GameObject.Find("DefaultConversation");
		Conversation conversation = (go)? go.GetComponent<Conversation>(): null;
		if (conversation != null)
		{
			// When no option was chosen yet, or options are on screen, the last option runs; for
			// example, with 4 options that is index 3.
			int option = ((conversation)? conversation.lastOption: -1);
			if (option == -1 || KickStarter.stateHandler.gameState == GameState.DialogOptions)
			{
				option = conversation.options.Count - 1;
			}

			conversation.RunOption(option, true, true);
			PlayerMenus.GetMenuWithName("Conversation").TurnOff();
		}
	}
}
