using System.Collections.Generic;
using AC;
using UnityEngine;

public class SkipLoneActionLists : MonoBehaviour
{
	private void OnEnable()
	{
		EventManager.OnBeginActionList += OnBeginActionList;
	}

	private void OnDisable()
	{
		EventManager.OnBeginActionList -= OnBeginActionList;
	}

	/// <summary>
	/// Resets skippable state only when the list was started on its own, not by a Run ActionList
	/// action of an active list.
	/// </summary>
	private void OnBeginActionList( ActionList actionList , ActionListAsset actionListAsset , int startingIndex , bool isSkipping ) {
		// If the game is paused, we can't skip at all
		if ( KickStarter.stateHandler.gameState == GameState.Paused ) return;

		// Ignore lists that can't be skipped
		if ( actionList != null && !actionList.IsSkippable() || actionListAsset != null && !actionListAsset.IsSkippable() ) return;

		// Ignore lists that are already being skipped
		if ( isSkipping ) return;

		// Dialogue options are ignored
		if ( actionList as DialogueOption != null ) return;

		// Get all running action lists
		List<ActiveList> actionLists = new List<ActiveList>();
		actionLists.AddRange( KickStarter.actionListManager.activeLists );
		actionLists.AddRange ( KickStarter.actionListAssetManager.activeLists );

		// Check all active actionlists and their children
		foreach( ActiveList activeList in actionLists ) {
			foreach( Action action in activeList.actionList.actions ) {
				if ( action as ActionRunActionList != null ) {
					if ( ( action as ActionRunActionList ).actionList == actionList || actionListAsset != null && ( ( action as ActionRunActionList ).actionList == actionListAsset || ( action as ActionRunActionList ).invActionList == actionList || ( action as ActionRunActionList ).invActionList == actionListAsset ) ) {
						return;
					}
				}
			}
		}

		// The list was not started by another running list, so reset the skippable data
		KickStarter.actionListManager.ResetSkippableData();
	}
}
