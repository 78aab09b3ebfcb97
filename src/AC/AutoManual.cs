/*
 * Two-way choice: Automatic is 0 and Manual is 1.
 */
using System;
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public enum AutoManual { Automatic, Manual }

}
