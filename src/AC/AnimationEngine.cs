using System;
using UnityEngine;

namespace AC
{
	/** Specifies which type of animation an AnimEngine and its subclasses represent. */
	[System.Serializable]
	public enum AnimationEngine { Legacy,
								  Sprites2DToolkit,
								  SpritesUnity,
								  Mecanim,
								  SpritesUnityComplex,
								  /// <summary>
								  /// Custom comes last so that adding built-in engines before it
								  /// only shifts it.
								  /// </summary>
								  Custom };

}
