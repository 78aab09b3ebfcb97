// Plain stand-in for the Adventure Creator toolkit: Menu.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AC
{
	public enum UIHideStyle { DisableObject, ClearContent }

	// A menu holds its elements; its optional Canvas is on while the menu is on: the Canvas's object is
	// activated, or with ClearContent the Canvas component is enabled and the visible elements' objects shown.
	// A menu marked onAtStart is turned on when the game data is loaded.
	public class Menu : ScriptableObject
	{
		public string title;
		public List<MenuElement> elements = new List<MenuElement>();
		public float fadeSpeed;
		public bool hidesRoomHotspotHighlights;
		public bool isReturning;
		public bool isRunningLongOperation;
		public bool onAtStart;
		public UIHideStyle uiHideStyle;

		bool isEnabled;
		bool fadingOut;
		float fadeLeft;

		public Canvas RuntimeCanvas { get; private set; }

		// Links the menu to its Canvas, and each element to the UI object named as its title.
		public void LoadUnityUI(Canvas canvas)
		{
			RuntimeCanvas = canvas;
			foreach (MenuElement element in elements)
			{
				element.LoadUnityUI(this, canvas);
			}
			SetCanvasActive(isEnabled);
		}

		public MenuElement GetElementWithName(string elementName)
		{
			foreach (MenuElement element in elements)
			{
				if (element.title == elementName)
				{
					element.parentMenu = this;
					return element;
				}
			}
			return null;
		}

		public bool IsEnabled() { return isEnabled; }
		public bool IsOn() { return isEnabled && fadeLeft <= 0f; }
		public bool IsOff() { return !isEnabled; }
		public bool IsVisible() { return IsOn(); }
		public bool IsFadingOut() { return isEnabled && fadingOut; }
		public bool IsFading() { return isEnabled && fadeLeft > 0f; }

		public void TurnOn(bool doFade = true, float fadeTime = -1f)
		{
			if (isEnabled && !fadingOut)
			{
				return;
			}
			isEnabled = true;
			fadingOut = false;
			isReturning = false;
			fadeLeft = doFade ? (fadeTime >= 0f ? fadeTime : fadeSpeed) : 0f;
			SetCanvasActive(true);
			EventManager.Call_OnMenuTurnOn(this, fadeLeft <= 0f);
		}

		public void TurnOff(bool canAnimate = true, float fadeTime = -1f)
		{
			if (!isEnabled || fadingOut)
			{
				return;
			}
			float time = canAnimate ? (fadeTime >= 0f ? fadeTime : fadeSpeed) : 0f;
			EventManager.Call_OnMenuTurnOff(this, time <= 0f);
			if (time > 0f)
			{
				fadingOut = true;
				fadeLeft = time;
			}
			else
			{
				ForceOff();
			}
		}

		public void ForceOff(bool onlyIfNotBlocked = false)
		{
			isEnabled = fadingOut = false;
			fadeLeft = 0f;
			SetCanvasActive(false);
		}

		// Called each frame by PlayerMenus.
		public void HandleTransition()
		{
			if (isEnabled && fadeLeft > 0f)
			{
				fadeLeft -= Time.unscaledDeltaTime;
				if (fadeLeft <= 0f && fadingOut)
				{
					ForceOff();
				}
			}
			foreach (MenuElement element in elements)
			{
				element.parentMenu = this;
				element.HandleTransition();
				if (isEnabled)
				{
					element.PreDisplay(0, Options.GetLanguage(), false);
				}
			}
		}

		void SetCanvasActive(bool state)
		{
			if (RuntimeCanvas != null && uiHideStyle == UIHideStyle.ClearContent)
			{
				RuntimeCanvas.enabled = state;
				elements.ForEach(element => element.ShowContent(state));
			}
			else if (RuntimeCanvas != null)
			{
				RuntimeCanvas.gameObject.SetActive(state);
			}
		}

		public void Select(string elementName, int slotIndex = 0)
		{
			MenuElement element = GetElementWithName(elementName);
			GameObject target = element != null ? element.GetObjectToSelect(slotIndex) : null;
			if (target != null)
			{
				KickStarter.playerMenus.SelectUIElement(target);
			}
		}

		public void ResetVisibleElements() { }
		public void Recalculate() { }
		public void ResetLastSelected() { }

		public Vector2 ConvertScreenPosToUIPos(Vector2 screenPosition)
		{
			return screenPosition;
		}
	}
}
