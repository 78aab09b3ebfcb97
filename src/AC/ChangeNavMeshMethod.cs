/*
 * Two methods: replace the nav mesh or change its hole count.
 */
using System;
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public enum ChangeNavMeshMethod { ChangeNavMesh, ChangeNumberOfHoles };
	
}
