using System;
using UnityEngine;

namespace AC
{
	/** Specifies different types of camera shake motions. */
	[System.Serializable]
	public enum CameraShakeEffect { Translate, Rotate, TranslateAndRotate };

}
