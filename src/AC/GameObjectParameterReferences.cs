using System;
using UnityEngine;

namespace AC
{
	/** Specifies how GameObject parameters are referenced */
	[System.Serializable]
	public enum GameObjectParameterReferences { ReferencePrefab, ReferenceSceneInstance }

}
