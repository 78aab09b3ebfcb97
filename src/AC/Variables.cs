using UnityEngine;
using System.Collections.Generic;

namespace AC
{
	/**
	 * Holds an array of global variables, which can be altered or used as game conditions.
	 */
	[AddComponentMenu("Adventure Creator/Logic/Variables")]
	[HelpURL("https://www.adventurecreator.org/scripting-guide/class_a_c_1_1_variables.html")]
	public class Variables : MonoBehaviour, ITranslatable
	{

		/** A List of the global variables defined in Variables Manager */
		public List<GVar> vars = new List<GVar> ();


		/// <summary>
		/// Runs once per scene load. Each variable with updateLinkOnStart is downloaded, and every
		/// other variable is uploaded.
		/// </summary>
		private void Start ()
		{
			if (KickStarter.runtimeLanguages)
			{
				foreach (GVar gVar in vars)
				{
					gVar.CreateRuntimeTranslations ();
				}
			}

			RememberVariables rememberVars = GetComponent<RememberVariables> ();
			// Returning here keeps values just restored by RememberVariables from being replaced
			// by the Download/Upload pass below.
			if (rememberVars != null && rememberVars.LoadedData)
			{
				// Don't upload variables if we have just loaded/initiated the scene
				return;
			}

			foreach (GVar var in vars)
			{
				if (var.updateLinkOnStart)
				{
					var.Download (VariableLocation.Component, null);
				}
				else
				{
					var.Upload (VariableLocation.Component, null);
				}
			}
		}


		/**
		 * <summary>Gets a GVar instance by its ID number.</summary>
		 * <param name = "_id">The ID of the variable to match</param>
		 * <returns>The global variable</returns>
		 */
		public GVar GetVariable (int _id)
		{
			foreach (GVar _var in vars)
			{
				if (_var.id == _id)
				{
					// The match is downloaded before it is returned, so the caller gets its
					// current value.
					_var.Download (VariableLocation.Component, this);
					return _var;
				}
			}
			return null;
		}


		/**
		 * <summary>Gets a GVar instance by its label.</summary>
		 * <param name = "label">The label of the variable to match</param>
		 * <returns>The global variable</returns>
		 */
		public GVar GetVariable (string label)
		{
			// Returns null when no label matches. Unlike the ID overloads, this one does no
			// Download.
			return vars.Find (x => x.label == label);
		}


		/**
		 * <summary>Gets a GVar instance by its ID number, if it is of a specific type.</summary>
		 * <param name = "_id">The ID of the variable to match</param>
		 * <param name = "_type">The VariableType that the variable should be of</param>
		 * <returns>The global variable</returns>
		 */
		public GVar GetVariable (int _id, VariableType _type)
		{
			GVar var = GetVariable (_id);
			if (var != null && var.type == _type)
			{
				var.Download (VariableLocation.Component, this);
				return var;
			}
			return null;
		}


		/** Gets the translatable text of the variable at the given index. */
		public string GetTranslatableString (int index)
		{
			// The index must be within vars, and the same index is passed on to the variable.
			return vars[index].GetTranslatableString (index);
		}


		/** Gets the translation ID of the variable at the given index. */
		public int GetTranslationID (int index)
		{
			return vars[index].GetTranslationID (index);
		}
	}
}
