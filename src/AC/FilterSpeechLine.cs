using System;
using UnityEngine;

namespace AC
{
	/** What a speech line is filtered by. */
	[System.Serializable]
	public enum FilterSpeechLine
	{
		/// <summary>
		/// All is last, so it comes after every single field filter.
		/// </summary>
		Type,
		Text,
		Scene,
		Speaker,
		Description,
		ID,
		All
	};

}
