/*
 * Each frame, sizes this element's RectTransform to the pixel-perfect camera's reference
 * resolution, one pixel wider, finding that camera on the main camera and caching it.
 */
using UnityEngine;
using UnityEngine.U2D;

namespace UnityEngine.UI {

	/** Used to make the UI match the viewable screen size.
	 * */
	public class SizeElementToMainCamera : MonoBehaviour {

		private RectTransform rect;
		private PixelPerfectCamera pixelPerfCamera;

		private PixelPerfectCamera PixelPerfCamera
		{
			get
			{
				// The lookup repeats on each access while no component has been found.
				if (pixelPerfCamera == null)
                {
					pixelPerfCamera = Cameras.GetCamMain().GetComponent<PixelPerfectCamera>();
                }
				return pixelPerfCamera;
			}
		}

		protected void OnEnable()
		{
			rect = this.GetComponent<RectTransform>();
		}

		protected void Update()
		{
			rect.sizeDelta = new Vector2(PixelPerfCamera.refResolutionX + 1, PixelPerfCamera.refResolutionY);
		}
	}
}
