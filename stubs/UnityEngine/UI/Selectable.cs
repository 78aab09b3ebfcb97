// Plain stand-in for the Unity engine: Selectable, Navigation, ColorBlock, SpriteState.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct Navigation
	{
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
		public Mode mode;
		public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
		public float colorMultiplier, fadeDuration;
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, selectedSprite, disabledSprite;
	}

	public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

		protected static Selectable[] s_Selectables = new Selectable[10];
		protected static int s_SelectableCount;

		public Navigation navigation = new Navigation { mode = Navigation.Mode.Automatic };
		public Transition transition = Transition.ColorTint;
		public ColorBlock colors = new ColorBlock
		{
			normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f), pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f),
			selectedColor = new Color(0.96f, 0.96f, 0.96f, 1f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f
		};
		public SpriteState spriteState;
		Graphic m_TargetGraphic;
		bool m_Interactable = true;
		bool isPointerInside, isPointerDown, hasSelection;

		public Graphic targetGraphic
		{
			get { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); return m_TargetGraphic; }
			set { m_TargetGraphic = value; }
		}
		public Image image { get { return targetGraphic as Image; } set { m_TargetGraphic = value; } }

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value) return;
				m_Interactable = value;
				if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
					EventSystem.current.SetSelectedGameObject(null);
				DoStateTransition(currentSelectionState, false);
			}
		}

		public virtual bool IsInteractable()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup g = t.GetComponent<CanvasGroup>();
				if (g != null && g.enabled)
				{
					if (!g.interactable) return false;
					if (g.ignoreParentGroups) break;
				}
			}
			return m_Interactable;
		}

		protected SelectionState currentSelectionState
		{
			get
			{
				if (!IsInteractable()) return SelectionState.Disabled;
				if (isPointerDown) return SelectionState.Pressed;
				if (hasSelection) return SelectionState.Selected;
				if (isPointerInside) return SelectionState.Highlighted;
				return SelectionState.Normal;
			}
		}

		void Evaluate()
		{
			if (IsActive() && IsInteractable()) DoStateTransition(currentSelectionState, false);
		}

		protected override void OnEnable()
		{
			if (s_SelectableCount == s_Selectables.Length) System.Array.Resize(ref s_Selectables, s_SelectableCount * 2);
			s_Selectables[s_SelectableCount++] = this;
			hasSelection = EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject;
			DoStateTransition(currentSelectionState, true);
		}

		protected override void OnDisable()
		{
			int i = System.Array.IndexOf(s_Selectables, this, 0, s_SelectableCount);
			if (i >= 0)
			{
				s_Selectables[i] = s_Selectables[--s_SelectableCount];
				s_Selectables[s_SelectableCount] = null;
			}
			isPointerInside = isPointerDown = hasSelection = false;
			if (transition == Transition.ColorTint && targetGraphic != null) targetGraphic.CrossFadeColor(Color.white, 0f, true, true);
		}

		// Shows the state: a colour tint goes to the target graphic; sprites and animations are not drawn.
		protected virtual void DoStateTransition(SelectionState state, bool instant)
		{
			if (transition != Transition.ColorTint || targetGraphic == null) return;
			Color c = state == SelectionState.Highlighted ? colors.highlightedColor : state == SelectionState.Pressed ? colors.pressedColor
				: state == SelectionState.Selected ? colors.selectedColor : state == SelectionState.Disabled ? colors.disabledColor : colors.normalColor;
			targetGraphic.CrossFadeColor(c * colors.colorMultiplier, instant ? 0f : colors.fadeDuration, true, true);
		}

		public virtual void Select()
		{
			if (EventSystem.current == null || EventSystem.current.alreadySelecting) return;
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		// The nearest interactable selectable whose centre lies in the direction, as the automatic navigation finds it.
		public Selectable FindSelectable(Vector3 dir)
		{
			// Measures from this transform's position to each candidate's position, unlike Unity,
			// which starts at the point on this rect's edge in that direction and aims at each
			// candidate rect's centre.
			dir = dir.normalized;
			Vector3 pos = transform.position;
			Selectable best = null;
			float bestScore = 0f;
			for (int i = 0; i < s_SelectableCount; i++)
			{
				Selectable sel = s_Selectables[i];
				if (sel == this || !sel.IsInteractable() || sel.navigation.mode == Navigation.Mode.None) continue;
				Vector3 v = sel.transform.position - pos;
				float dot = Vector3.Dot(dir, v);
				if (dot <= 0) continue;
				float score = dot / v.sqrMagnitude;
				if (score > bestScore)
				{
					bestScore = score;
					best = sel;
				}
			}
			return best;
		}

		Selectable FindOn(Selectable explicitTarget, Navigation.Mode axis, Vector3 dir)
		{
			if (navigation.mode == Navigation.Mode.Explicit) return explicitTarget;
			return (navigation.mode & axis) != 0 ? FindSelectable(transform.rotation * dir) : null;
		}

		public virtual Selectable FindSelectableOnLeft() { return FindOn(navigation.selectOnLeft, Navigation.Mode.Horizontal, Vector3.left); }
		public virtual Selectable FindSelectableOnRight() { return FindOn(navigation.selectOnRight, Navigation.Mode.Horizontal, Vector3.right); }
		public virtual Selectable FindSelectableOnUp() { return FindOn(navigation.selectOnUp, Navigation.Mode.Vertical, Vector3.up); }
		public virtual Selectable FindSelectableOnDown() { return FindOn(navigation.selectOnDown, Navigation.Mode.Vertical, Vector3.down); }

		public virtual void OnMove(AxisEventData eventData)
		{
			Selectable sel = eventData.moveDir == MoveDirection.Left ? FindSelectableOnLeft() : eventData.moveDir == MoveDirection.Right ? FindSelectableOnRight()
				: eventData.moveDir == MoveDirection.Up ? FindSelectableOnUp() : eventData.moveDir == MoveDirection.Down ? FindSelectableOnDown() : null;
			if (sel != null && sel.IsActive()) sel.Select();
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			// Reacts to every pointer button, unlike Unity, which ignores all but the left one
			// here and in OnPointerUp.
			if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			isPointerDown = true;
			Evaluate();
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			isPointerDown = false;
			Evaluate();
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			isPointerInside = true;
			Evaluate();
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			isPointerInside = false;
			Evaluate();
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
			hasSelection = true;
			Evaluate();
		}

		public virtual void OnDeselect(BaseEventData eventData)
		{
			hasSelection = false;
			Evaluate();
		}
	}
}
