/*
 * Runs a WaitableScript subclass from an action list and optionally waits for it to finish. On the
 * first call of each pass, the action resets the script and runs it. It runs the script again on
 * every poll only if RunRepeatedly is set, and polls IsFinished every 0.01 seconds while willWait
 * holds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace AC
{
	public abstract class WaitableScript : MonoBehaviour
	{
		/// <summary>
		/// When this is true, the action calls Run on every poll, not only on the first.
		/// </summary>
		[HideInInspector] public bool RunRepeatedly = false;

		public abstract void Run();
		public abstract void Skip();
		public abstract bool IsFinished();
		public virtual void Reset()
		{}
	}


	[System.Serializable]
	public class ActionExecuteWaitableScript : Action
	{

		public WaitableScript WaitableScript;

		public string ScriptName = "";
		public int ScriptID;

		public bool HasRun = false;


		public ActionExecuteWaitableScript ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Custom;
			title = "Execute Waitable Script";
			description = "Runs a custom script, can be waitable or not.";
		}

		override public void AssignValues (List<ActionParameter> parameters)
		{
			WaitableScript = AssignFile<WaitableScript> (ScriptID, WaitableScript);
		}

		override public float Run()
		{
			// HasRun is false only on the first call of a pass, so the script's Reset is called
			// just before its first Run.
			if (!HasRun || WaitableScript.RunRepeatedly)
			{
				if (!HasRun)
					this.WaitableScript.Reset ();
				WaitableScript.Run ();
				HasRun = true;
			}

			// Without willWait, the action counts as finished right after the first call.
			bool hasfinished = !willWait || WaitableScript.IsFinished ();

			isRunning = !hasfinished;

			// Clearing HasRun here means the next execution resets and runs the script again.
			if (hasfinished)
				HasRun = false;

			if (!hasfinished)
				return 0.01f;

			return 0;
		}

		override public void Skip ()
		{
			WaitableScript.Skip ();
		}

		override public void Reset (ActionList actionList)
		{
			HasRun = false;
			base.Reset (actionList);
		}

	}

}
