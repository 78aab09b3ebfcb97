using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Canvas))]
class SetupUIRenderCam : MonoBehaviour
{
	public bool PlaceOnScrollCam = false;

	public string OnlyOnScrollCamInScene = "";

	private Canvas canvas;

	private void SetupCam()
	{
		// Awake runs before OnEnable fetches the canvas, so the call from Awake returns here on
		// first activation.
		if (canvas == null)
		{
			return;
		}

		if (PlaceOnScrollCam)
		{
			// SCENE RELOAD ONLY: CustomCameraBase may not have updated its variables by the time we get to scene awake
			// awake is generally used to fix things like render cameras but for the sake of reuse we use scroll cams
			if (string.IsNullOrEmpty(OnlyOnScrollCamInScene)
				|| OnlyOnScrollCamInScene == SceneManager.GetActiveScene().name)
			{
				// An empty scene name allows any scene; if no scroll camera is found, this falls
				// through to the render camera.
				canvas.worldCamera = Cameras.GetCamScroll();

				if (canvas.worldCamera)
				{
					return;
				}
			}
		}

		canvas.worldCamera = Cameras.GetCamRender();
	}

	public void MoveToCamera(bool onScrollCam)
	{
		// No-op when unchanged.
		if (PlaceOnScrollCam == onScrollCam)
		{
			return;
		}

		PlaceOnScrollCam = onScrollCam;

		SetupCam();
	}

	private void Awake()
	{
		SetupCam();
	}

	void OnEnable()
	{
		canvas = GetComponent<Canvas>();
		SetupCam();

		SceneManager.sceneLoaded += OnSceneLoaded;

		RewiredInputListener.InputMethodChanged += OnInputChanged;
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		SetupCam();
	}
	
	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
		RewiredInputListener.InputMethodChanged -= OnInputChanged;
	}

	private void OnInputChanged(AC.InputMethod newMethod)
	{
		SetupCam();
	}
}
