/*
 * On each camera aspect change, aims the main CustomCamera2D at a dummy target. During play it
 * then places that target for the screen shape and snaps the camera to it.
 */
using UnityEngine;
using AC;

public class TravelScreenCamHandler : MonoBehaviour
{
	public GameObject dummyCamTarget;

	void OnAspectChanged()
	{
		CustomCamera2D camComponent = Camera.main.GetComponent<CustomCamera2D>();

		camComponent.target = dummyCamTarget.transform;
		if (Application.isPlaying)
		{
			var aspectRatio =  AC.CustomCamera2D.GetAspectRatio();

			// At about 16:9 or wider, the target and the camera are both centred.
			if (aspectRatio > 1.77777777777775f)
			{
				dummyCamTarget.transform.localPosition = Vector3.zero;
				camComponent.transform.localPosition = Vector3.zero;
			}
			else
			{
				//computed
				float widthDifference = 21.333334f - aspectRatio * 240 / 20;
				dummyCamTarget.transform.localPosition = new Vector3(-widthDifference / 2, 0);
			}
			camComponent.MoveCameraInstant();
		}
	}

	private void OnEnable()
	{
		CustomCamera2D.OnAspectChanged += OnAspectChanged;
	}

	private void OnDisable()
	{
		CustomCamera2D.OnAspectChanged -= OnAspectChanged;
	}
}
