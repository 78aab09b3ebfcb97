// Plain stand-in for the Unity engine: Button, Toggle, Slider, InputField.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		void Press()
		{
			if (IsActive() && IsInteractable()) onClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool m_IsOn;

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}

		void InternalToggle()
		{
			if (IsActive() && IsInteractable()) isOn = !isOn;
		}

		public virtual void OnPointerClick(PointerEventData eventData) { InternalToggle(); }
		public virtual void OnSubmit(BaseEventData eventData) { InternalToggle(); }
	}

	public class Slider : Selectable, IDragHandler
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		public SliderEvent onValueChanged = new SliderEvent();
		float m_MinValue, m_MaxValue = 1f, m_Value;
		bool m_WholeNumbers;

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value); } }
		public virtual float value { get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value); } }

		protected virtual void Update() { }

		// Clamps (and rounds) the value; onValueChanged is raised only when it changed and sendCallback is set.
		protected virtual void Set(float input, bool sendCallback = true)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(v);
		}

		// Sets the value from where the pointer lies along the slider's rect, left to right.
		void UpdateDrag(PointerEventData eventData)
		{
			RectTransform rt = transform as RectTransform;
			if (eventData == null || rt == null) return;
			Canvas canvas = GetComponentInParent<Canvas>();
			Camera cam = canvas != null ? canvas.worldCamera : null;
			Vector3 world = cam == null ? (Vector3)eventData.position : cam.ScreenToWorldPoint(eventData.position);
			Rect r = rt.rect;
			// Measures across the slider's own rect, left to right only, unlike Unity, which
			// measures against the handle or fill container and honours the slider's direction.
			if (r.width > 0) value = Mathf.Lerp(m_MinValue, m_MaxValue, (rt.InverseTransformPoint(world).x - r.xMin) / r.width);
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			base.OnPointerDown(eventData);
			if (IsActive() && IsInteractable()) UpdateDrag(eventData);
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) UpdateDrag(eventData);
		}

		public override void OnMove(AxisEventData eventData)
		{
			if (!IsActive() || !IsInteractable() || (eventData.moveDir != MoveDirection.Left && eventData.moveDir != MoveDirection.Right))
			{
				base.OnMove(eventData);
				return;
			}
			// Always steps the value on left or right, unlike Unity, which moves the selection
			// instead when another selectable lies that way.
			float step = m_WholeNumbers ? 1f : (m_MaxValue - m_MinValue) * 0.1f;
			value += eventData.moveDir == MoveDirection.Right ? step : -step;
		}
	}

	public class InputField : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }
		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public Text textComponent;
		string m_Text = "";
		int m_Anchor, m_Focus;
		bool m_AllowInput, m_ShouldActivate;

		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_Text == value) return;
				m_Text = value;
				m_Anchor = Math.Min(m_Anchor, value.Length);
				m_Focus = Math.Min(m_Focus, value.Length);
				if (textComponent != null) textComponent.text = value;
				onValueChanged.Invoke(value);
			}
		}

		public bool isFocused { get { return m_AllowInput; } }
		public int caretPosition { get { return m_Focus; } set { selectionAnchorPosition = selectionFocusPosition = value; } }
		public int selectionAnchorPosition { get { return m_Anchor; } set { m_Anchor = Mathf.Clamp(value, 0, m_Text.Length); } }
		public int selectionFocusPosition { get { return m_Focus; } set { m_Focus = Mathf.Clamp(value, 0, m_Text.Length); } }

		public void MoveTextEnd(bool shift)
		{
			m_Focus = m_Text.Length;
			if (!shift) m_Anchor = m_Focus;
		}

		// Focuses the field at the next LateUpdate, with the caret at the end.
		public void ActivateInputField()
		{
			if (IsActive() && IsInteractable()) m_ShouldActivate = true;
		}

		// Ends editing and raises onEndEdit.
		public void DeactivateInputField()
		{
			m_ShouldActivate = false;
			if (!m_AllowInput) return;
			m_AllowInput = false;
			onEndEdit.Invoke(m_Text);
		}

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			ActivateInputField();
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			DeactivateInputField();
			base.OnDeselect(eventData);
		}

		public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }

		protected override void OnDisable()
		{
			DeactivateInputField();
			base.OnDisable();
		}

		// Activates a pending field, or types the frame's Input.inputString into the focused one: backspace deletes, return ends the edit.
		protected virtual void LateUpdate()
		{
			if (m_ShouldActivate && !m_AllowInput)
			{
				m_ShouldActivate = false;
				m_AllowInput = true;
				// Puts the caret at the end, unlike Unity's field, which by default selects all
				// the text when focused.
				MoveTextEnd(false);
				return;
			}
			m_ShouldActivate = false;
			if (!m_AllowInput) return;
			// Only typed characters, backspace and return are handled here; arrow keys, delete and
			// shortcuts do nothing, unlike Unity's field.
			foreach (char c in Input.inputString)
			{
				int start = Math.Min(m_Anchor, m_Focus), end = Math.Max(m_Anchor, m_Focus);
				if (c == '\n' || c == '\r')
				{
					DeactivateInputField();
					return;
				}
				if (c == '\b')
				{
					if (start == end && start > 0) start--;
					if (start == end) continue;
					m_Anchor = m_Focus = start;
					text = m_Text.Remove(start, end - start);
				}
				else
				{
					m_Anchor = m_Focus = start + 1;
					text = m_Text.Remove(start, end - start).Insert(start, c.ToString());
				}
			}
		}
	}
}
