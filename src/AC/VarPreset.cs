/*
 * Stores named snapshots of variable values, keeping one PresetValue per variable ID. A new preset
 * copies the current values of every variable it is given. UpdateCollection keeps the snapshot in
 * step with a variable list by adding entries for new variables and dropping entries whose
 * variable is gone. The GVar lookup creates a missing entry, while the ID lookup only reports one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AC
{

	/**
	 * A named set of values for a collection of variables.
	 */
	[System.Serializable]
	public class VarPreset
	{

		public string label;
		public int ID;
		public List<PresetValue> presetValues = new List<PresetValue> ();


		public VarPreset (List<GVar> _vars, int[] idArray)
		{
			presetValues = new List<PresetValue> ();
			presetValues.Clear ();

			foreach (GVar _var in _vars)
			{
				presetValues.Add (new PresetValue (_var));
			}

			// Makes a single pass in array order: ID starts at 0 and goes up by one whenever it
			// equals the current entry, so {0, 1, 2} gives ID 3.
			foreach (int existingID in idArray)
			{
				if (ID == existingID)
				{
					ID ++;
				}
			}

			label = "New preset";
		}


		public void UpdateCollection (List<GVar> _vars)
		{
			foreach (GVar _var in _vars)
			{
				bool found = false;
				foreach (PresetValue presetValue in presetValues)
				{
					if (presetValue.id == _var.id)
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					presetValues.Add (new PresetValue (_var));
				}
			}

			// Uses an index loop because entries are removed; i-- re-examines the entry that
			// shifts into the removed slot.
			for (int i = 0; i < presetValues.Count; i++)
			{
				bool found = false;
				foreach (GVar _var in _vars)
				{
					if (presetValues[i].id == _var.id)
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					presetValues.RemoveAt (i);
					i--;
				}
			}
		}


		public void UpdateCollection (GVar _var)
		{
			bool found = false;
			foreach (PresetValue presetValue in presetValues)
			{
				if (presetValue.id == _var.id)
				{
					found = true;
					break;
				}
			}

			if (!found)
			{
				presetValues.Add (new PresetValue (_var));
			}
		}


		public PresetValue GetPresetValue (GVar _var)
		{
			foreach (PresetValue presetValue in presetValues)
			{
				if (presetValue.id == _var.id)
				{
					return presetValue;
				}
			}

			// A missing entry is built from the variable's current values and stored, so this
			// overload never returns null.
			PresetValue newPresetValue = new PresetValue (_var);
			presetValues.Add (newPresetValue);
			return newPresetValue;
		}


		public PresetValue GetPresetValue (int variableID)
		{
			foreach (PresetValue presetValue in presetValues)
			{
				if (presetValue.id == variableID)
				{
					return presetValue;
				}
			}
			// Unlike the GVar overload, an unknown ID gives null and nothing is added.
			return null;
		}
	}


	/**
	 * The stored value of a single variable within a VarPreset.
	 */
	[System.Serializable]
	public class PresetValue
	{

		public int id;
		public int val;
		public float floatVal;
		public string textVal;
		public Vector3 vector3Val;


		/// <summary>
		/// Copies every value field whatever the variable's type, so unused fields hold whatever
		/// the variable had.
		/// </summary>
		public PresetValue (GVar _gVar)
		{
			id = _gVar.id;
			val = _gVar.val;
			floatVal = _gVar.floatVal;
			textVal = _gVar.textVal;
			vector3Val = _gVar.vector3Val;
		}
	}

}
