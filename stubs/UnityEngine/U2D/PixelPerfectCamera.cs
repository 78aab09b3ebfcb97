// Plain stand-in for the Unity engine: PixelPerfectCamera (settings only).
namespace UnityEngine.U2D
{
	public class PixelPerfectCamera : MonoBehaviour
	{
		public int assetsPPU = 100, refResolutionX = 320, refResolutionY = 180;
		public bool stretchFill;
	}
}
