// Plain stand-in for the Unity engine: UnityEngine.Serialization and UnityEngine.Rendering (named by src usings).
using System;

namespace UnityEngine.Serialization
{
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}
