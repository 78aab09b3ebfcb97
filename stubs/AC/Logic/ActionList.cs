// Plain stand-in for the Adventure Creator toolkit: ActionList, ActionListAsset, ActionListManager, ActionListAssetManager.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	// Runs its Actions by frames: AssignValues then Run; Run again while isRunning, after the returned wait
	// (seconds of Time, at least one frame); then End picks the next Action or stops.
	public class ActionList : MonoBehaviour
	{
		public List<Action> actions = new List<Action> ();
		public List<ActionParameter> parameters = new List<ActionParameter> ();
		public ActionListType actionListType = ActionListType.PauseGameplay;
		public bool isSkippable = true;

		protected ActionListAsset assetSource;
		int index = -1;
		bool running, blocking;
		float resumeTime;
		int runFrame;

		public void Interact ()
		{
			Kill ();
			foreach (Action action in actions)
			{
				if (action != null) action.Reset (this);
			}
			running = true;
			blocking = actionListType == ActionListType.PauseGameplay;
			if (blocking) KickStarter.stateHandler.StartCutscene ();
			ActiveList activeList = new ActiveList { actionList = this, actionListAsset = assetSource };
			if (assetSource != null) KickStarter.actionListAssetManager.activeLists.Add (activeList);
			else KickStarter.actionListManager.activeLists.Add (activeList);
			EventManager.Call_OnBeginActionList (this, assetSource, 0, false);
			if (isSkippable) KickStarter.actionListManager.skipQueue.Add (this);
			index = 0;
			Advance (false);
		}

		public bool IsRunning ()
		{
			return running;
		}

		public bool IsSkippable ()
		{
			return isSkippable;
		}

		public ActionParameter GetParameter (int _id)
		{
			return parameters.Find (p => p.ID == _id);
		}

		public void Kill ()
		{
			if (!running) return;
			running = false;
			if (blocking) KickStarter.stateHandler.EndCutscene ();
			KickStarter.actionListManager.activeLists.RemoveAll (a => a.actionList == this);
			KickStarter.actionListAssetManager.activeLists.RemoveAll (a => a.actionList == this);
			if (assetSource != null) Destroy (gameObject);
		}

		// Skips the rest: each remaining Action's Skip, following its End.
		public void Skip ()
		{
			int guard = 0;
			while (running && index >= 0 && index < actions.Count && guard++ < 10000)
			{
				Action action = actions[index];
				if (action == null || !action.isEnabled)
				{
					index++;
					continue;
				}
				if (!action.isRunning) Prepare (action);
				action.Skip ();
				action.isRunning = false;
				if (!Follow (action.End (actions))) return;
			}
			Kill ();
		}

		void Prepare (Action action)
		{
			action.isAssetFile = assetSource != null;
			action.AssignParentList (this);
			action.AssignValues (parameters);
			action.isRunning = false;
		}

		void Advance (bool resume)
		{
			while (running)
			{
				if (index < 0 || index >= actions.Count)
				{
					Kill ();
					return;
				}
				Action action = actions[index];
				if (!resume)
				{
					if (action == null || !action.isEnabled)
					{
						index++;
						continue;
					}
					Prepare (action);
				}
				resume = false;
				float wait = action.Run ();
				if (!running) return;
				if (action.isRunning)
				{
					resumeTime = Time.time + wait;
					runFrame = Time.frameCount;
					return;
				}
				if (!Follow (action.End (actions))) return;
			}
		}

		// Moves index to the next Action; false when the list has stopped.
		bool Follow (ActionEnd end)
		{
			if (!running) return false;
			switch (end.resultAction)
			{
				case ResultAction.Continue:
					index++;
					return true;
				case ResultAction.Skip:
					index = (end.skipActionActual != null) ? actions.IndexOf (end.skipActionActual) : end.skipAction;
					return true;
				case ResultAction.RunCutscene:
					Kill ();
					if (end.linkedAsset != null) end.linkedAsset.Interact ();
					if (end.linkedCutscene != null) end.linkedCutscene.Interact ();
					return false;
				default:
					Kill ();
					return false;
			}
		}

		/// <summary>
		/// Waiting Actions are resumed by polling in this Update, whereas Adventure Creator steps
		/// through a list's Actions in a coroutine.
		/// </summary>
		protected virtual void Update ()
		{
			if (running && index >= 0 && index < actions.Count && Time.frameCount > runFrame && Time.time >= resumeTime)
			{
				Advance (true);
			}
		}

		internal void LoadAsset (ActionListAsset asset)
		{
			assetSource = asset;
			actions = asset.actions;
			parameters = asset.parameters;
			actionListType = asset.actionListType;
			isSkippable = asset.isSkippable;
		}
	}

	public class RuntimeActionList : ActionList {}

	// Runs on a new RuntimeActionList object, sharing the asset's Actions and parameters.
	public class ActionListAsset : ScriptableObject
	{
		public List<Action> actions = new List<Action> ();
		public List<ActionParameter> parameters = new List<ActionParameter> ();
		public ActionListType actionListType = ActionListType.PauseGameplay;
		public bool isSkippable = true;

		public ActionList Interact ()
		{
			RuntimeActionList list = new GameObject ("RuntimeActionList " + name).AddComponent<RuntimeActionList> ();
			list.LoadAsset (this);
			list.Interact ();
			return list;
		}

		public ActionList Interact (int parameterID, int parameterValue)
		{
			ActionParameter parameter = parameters.Find (p => p.ID == parameterID);
			if (parameter != null) parameter.intValue = parameterValue;
			return Interact ();
		}

		public void KillAllInstances ()
		{
			foreach (ActiveList activeList in KickStarter.actionListAssetManager.activeLists.ToArray ())
			{
				if (activeList.actionListAsset == this) activeList.actionList.Kill ();
			}
		}

		public bool IsSkippable ()
		{
			return isSkippable;
		}
	}

	public class ActiveList
	{
		public ActionList actionList;
		public ActionListAsset actionListAsset;
	}

	public class ActionListManager : MonoBehaviour
	{
		public List<ActiveList> activeLists = new List<ActiveList> ();

		// The skippable lists begun since the last reset, which a skip would skip together.
		public List<ActionList> skipQueue = new List<ActionList> ();

		public void ResetSkippableData ()
		{
			skipQueue.Clear ();
		}
	}

	public class ActionListAssetManager : MonoBehaviour
	{
		public List<ActiveList> activeLists = new List<ActiveList> ();

		public bool IsListRunning (ActionListAsset asset)
		{
			return activeLists.Exists (a => a.actionListAsset == asset);
		}
	}
}
