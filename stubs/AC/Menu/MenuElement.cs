// Plain stand-in for the Adventure Creator toolkit: MenuElement.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AC
{
	public enum UISelectableHideStyle { DisableObject, DisableInteractability }

	// An element of a Menu; its UI counterpart (if any) is shown and hidden with it (or, with
	// DisableInteractability, only made interactable or not).
	public class MenuElement : ScriptableObject
	{
		public string title = "";
		public bool isVisible = true;
		public bool isClickable = true;
		public int numSlots = 1;
		public AudioClip clickSound;
		public bool dontSaveLastClickedOnNextClick;
		public Menu parentMenu;
		public UISelectableHideStyle uiSelectableHideStyle;

		protected bool isFading;
		bool fadeToVisible;
		float fadeTime, fadeLeft;

		public Menu ParentMenu => parentMenu;

		protected virtual Component UIComponent => null;

		public bool IsVisible
		{
			get { return isVisible; }
			set
			{
				isFading = false;
				SetVisible(value);
			}
		}

		void SetVisible(bool state)
		{
			isVisible = state;
			SetAlpha(1f);
			if (UIComponent is Selectable selectable && uiSelectableHideStyle == UISelectableHideStyle.DisableInteractability)
			{
				selectable.interactable = state;
			}
			else if (UIComponent != null)
			{
				UIComponent.gameObject.SetActive(state);
			}
		}

		internal void ShowContent(bool state)
		{
			if (UIComponent != null && uiSelectableHideStyle == UISelectableHideStyle.DisableObject)
			{
				UIComponent.gameObject.SetActive(state && isVisible);
			}
		}

		void SetAlpha(float alpha)
		{
			CanvasGroup group = UIComponent != null ? UIComponent.GetComponent<CanvasGroup>() : null;
			if (group != null)
			{
				group.alpha = alpha;
			}
		}

		public virtual bool IsNavigateable => isVisible && isClickable;

		public virtual void Declare()
		{
			isVisible = true;
			isClickable = true;
		}

		public virtual MenuElement DuplicateSelf(bool fromEditor, bool ignoreUnityUI)
		{
			// Always null in this stub, so no copy of the element is made. Adventure Creator
			// returns a duplicate of the element.
			return null;
		}

		protected void Copy(MenuElement _element)
		{
			title = _element.title;
			isVisible = _element.isVisible;
			isClickable = _element.isClickable;
			numSlots = _element.numSlots;
			clickSound = _element.clickSound;
		}

		protected void SetSize(Vector2 size) { }

		// Finds the component of type T on the canvas object named as this element (or objectName).
		protected T LinkUIElement<T>(Canvas canvas, string objectName = null) where T : Component
		{
			if (canvas == null)
			{
				return null;
			}
			foreach (T component in canvas.GetComponentsInChildren<T>(true))
			{
				if (component.gameObject.name == (objectName ?? title))
				{
					return component;
				}
			}
			return null;
		}

		public virtual void LoadUnityUI(Menu _menu, Canvas canvas)
		{
			parentMenu = _menu;
		}

		public virtual GameObject GetObjectToSelect(int slotIndex = 0)
		{
			return (UIComponent != null && isVisible) ? UIComponent.gameObject : null;
		}

		public virtual Selectable GetSelectable(int slotIndex = 0)
		{
			return UIComponent as Selectable;
		}

		public virtual bool IsSelectable(int slotIndex)
		{
			return isClickable;
		}

		protected Navigation? GetSavedNavigation(int slotIndex)
		{
			return null;
		}

		public RectTransform GetRectTransform(int _slot)
		{
			return UIComponent != null ? UIComponent.GetComponent<RectTransform>() : null;
		}

		public virtual string GetLabel(int slot, int languageNumber)
		{
			return "";
		}

		public void SaveLastClicked(Menu _menu, int _slot) { }

		public virtual void PreDisplay(int _slot, int languageNumber, bool isActive) { }

		// Runs the element's own action, then raises OnMenuElementClick.
		public virtual void ProcessClick(Menu _menu, int _slot, MouseState _mouseState)
		{
			parentMenu = _menu;
			if (!isClickable)
			{
				return;
			}
			RunClick(_menu, _slot);
			EventManager.Call_OnMenuElementClick(_menu, this, _slot, (int)_mouseState);
		}

		protected virtual void RunClick(Menu _menu, int _slot) { }

		public virtual float Show(float _fadeTime = 0f)
		{
			SetVisible(true);
			StartFade(true, _fadeTime);
			return _fadeTime;
		}

		public virtual float Hide(float _fadeTime = 0f)
		{
			if (_fadeTime <= 0f || !isVisible)
			{
				IsVisible = false;
				return 0f;
			}
			StartFade(false, _fadeTime);
			return _fadeTime;
		}

		void StartFade(bool toVisible, float time)
		{
			isFading = time > 0f;
			fadeToVisible = toVisible;
			fadeTime = fadeLeft = time;
			if (isFading)
			{
				SetAlpha(toVisible ? 0f : 1f);
			}
		}

		public void CancelShowHide()
		{
			isFading = false;
			SetAlpha(1f);
		}

		// Advances a Show/Hide fade; called each frame by the Menu.
		public virtual void HandleTransition()
		{
			if (!isFading)
			{
				return;
			}
			fadeLeft -= Time.unscaledDeltaTime;
			float progress = Mathf.Clamp01(1f - fadeLeft / fadeTime);
			SetAlpha(fadeToVisible ? progress : 1f - progress);
			if (fadeLeft <= 0f)
			{
				isFading = false;
				SetVisible(fadeToVisible);
			}
		}

		public static void BulkSetVisibility(List<MenuElement> elements, bool state)
		{
			foreach (MenuElement element in elements)
			{
				element.IsVisible = state;
			}
		}
	}
}
