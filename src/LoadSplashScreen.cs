/*
 * At start, hides the cursor and replaces the open scenes with the Splash scene.
 */
using AC;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSplashScreen : MonoBehaviour
{
	public void Start()
	{
		UnityVersionHandler.SetCursorVisibility(false);
		SceneManager.LoadScene("Splash", LoadSceneMode.Single);
	}
}
