/*
 * Each click on the menu toggle titled "FramedToggle" flips stretchFill on the main camera's
 * PixelPerfectCamera. The click listener is added in Start and removed in OnDestroy, so it runs
 * only between those two calls.
 */
using AC;
using UnityEngine;
using UnityEngine.U2D;

[RequireComponent(typeof(PixelPerfectCamera))]
public class OnToggleFramed : MonoBehaviour
{
	private void OnMenuElementClick(AC.Menu menu, MenuElement menuElement, int slot, int buttonPressed)
	{
		MenuToggle menuToggle = menuElement as MenuToggle;
		if (menuToggle != null && menuToggle.title == "FramedToggle")
		{
			PixelPerfectCamera ppcam = Camera.main.GetComponent(typeof(PixelPerfectCamera)) as PixelPerfectCamera;
			if (ppcam != null)
			{
				ppcam.stretchFill = !ppcam.stretchFill;
			}
		}
	}

	private void Start()
	{
		EventManager.OnMenuElementClick += OnMenuElementClick;
	}

	private void OnDestroy()
	{
		EventManager.OnMenuElementClick -= OnMenuElementClick;
	}
}
