using UnityEngine;

namespace AC
{

	/**
	 * This action checks whether or not the scene action has been run before.  After checking,
	 * the game will continue running at the end of the appropriate output.
	 */
	[System.Serializable]
	public class ActionDoOnce : ActionCheckMultiple
	{

		public int variableID;
		protected GVar runtimeVariable;
		
		private bool bIsSkipping;

		public ActionDoOnce ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Variable;
			title = "Do Once";
			description = "Runs an action only once.";
			numSockets = 2;
		}


		override public void AssignValues (System.Collections.Generic.List<ActionParameter> parameters)
		{
			runtimeVariable = null;
			// In an asset file no local variable is looked up, so runtimeVariable stays null and
			// End stops the list.
			if (!isAssetFile)
			{
				runtimeVariable = LocalVariables.GetVariable (variableID, KickStarter.localVariables);
			}
		}

		override public void Skip ()
		{
			bIsSkipping = true;
		}


		override public float Run ()
		{
			bIsSkipping = false;
			return 0;
		}


		public override ActionEnd End (System.Collections.Generic.List<Action> actions)
		{
			// -1 means no variable has been chosen, so the list stops.
			if (variableID == -1)
			{
				return GenerateStopActionEnd ();
			}

			if (runtimeVariable != null)
			{
				if (runtimeVariable.type == VariableType.Integer)
				{
					// When skipping, the backup is restored before the read and saved again after
					// the set, so the backup also records this run.
					if (bIsSkipping)
					{
						runtimeVariable.RestoreBackupValue();
					}

					// The value is read before it is set to 1. A first run reads 0 and takes
					// output 0, and later runs read 1 and take output 1.
					int result = runtimeVariable.val;
					runtimeVariable.SetValue (1, SetVarMethod.SetValue);

					if (bIsSkipping)
					{
						runtimeVariable.BackupValue();
					}

					runtimeVariable.Upload (VariableLocation.Local, null);
					return ProcessResult (result, actions);
				}
				else
				{
					LogWarning ("'Variable: Run sequence' Action is referencing a Variable that does not exist or is not an Integer!");
				}
				
			}

			// A missing or non-Integer variable stops the list.
			return GenerateStopActionEnd ();
		}


		/**
		 * <summary>Creates a new instance of the 'Variable: Do Once' Action.</summary>
		 * <param name = "numOutcomes">The number of outputs</param>
		 * <param name = "doLoop">Unused</param>
		 * <returns>The generated Action</returns>
		 */
		public static ActionDoOnce CreateNew (int numOutcomes, bool doLoop)
		{
			// doLoop is not used.
			ActionDoOnce newAction = CreateInstance <ActionDoOnce>();
			newAction.numSockets = numOutcomes;
			return newAction;
		}
	}

}
