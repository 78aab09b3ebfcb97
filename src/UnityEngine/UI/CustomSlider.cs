using AC;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{

	/** This version of the default Slider is only used to fix a visual bug, but otherwise acts the same.
	 */
	public class CustomSlider : Slider
	{

		public Variables Variables;
		public string VariableNameStart;
		public string VariableDisabled;
		public int SliderNumber;


		private GVar valueVariable;
		private GVar minVariable;
		private GVar maxVariable;
		private GVar disabledVariable;

		private bool runEnableOnUpdateOnce;

		private bool isPlayerEditing;


		/// <summary>
		/// Rewrites the event position from the game's own cursor, rounded to whole screen pixels,
		/// before the base slider sees it. Hover and drag then use the point where the cursor is
		/// drawn.
		/// </summary>
		private void ChangePosition(PointerEventData eventData) {
			var pos = UnityUICursor.GetCursorRect().position;
			// Fixes bug of slider reacting too late when mouse is running into it
			eventData.position = Cameras.GetCamRender().WorldToScreenPoint(pos).RoundComponents();
		}


		protected override void Start() {
			ReadVariables();
			base.Start();
		}


		protected override void OnEnable() {
			Initialize();
			base.OnEnable();
		}


		private void Initialize() {
			if (Variables != null) {
				// A negative SliderNumber adds no suffix. "Volume" with 2 reads "Volume2",
				// "Volume2_Min" and "Volume2_Max".
				var suffix = SliderNumber < 0 ? "" : SliderNumber.ToString();
				var variableName = VariableNameStart + suffix;
				valueVariable = Variables.GetVariable(variableName);
				minVariable = Variables.GetVariable(variableName + "_Min");
				maxVariable = Variables.GetVariable(variableName + "_Max");
				disabledVariable = Variables.GetVariable(VariableDisabled);
				// Removed first, as this runs again on the next Update and after each load.
				onValueChanged.RemoveListener(SliderChanged);
				onValueChanged.AddListener(SliderChanged);
			}

			// Subscribes to load completion only while the flag is clear, and OnDisable
			// unsubscribes and clears it.
			if (!runEnableOnUpdateOnce) {
				AC.EventManager.OnFinishLoading += FinishedLoading;
				runEnableOnUpdateOnce = true;
			}
		}


		protected override void OnDisable() {
			AC.EventManager.OnFinishLoading -= FinishedLoading;
			onValueChanged.RemoveListener(SliderChanged);
			runEnableOnUpdateOnce = false;
			base.OnDisable();
		}


		/// <summary>
		/// After a load the values are read back, and the flag makes the next Update run Initialize
		/// again to refetch the variables.
		/// </summary>
		private void FinishedLoading() {
			ReadVariables();
			runEnableOnUpdateOnce = true;
		}


		protected override void Update() {
			if (runEnableOnUpdateOnce) {
				Initialize();
				runEnableOnUpdateOnce = false;
			}
			// Keeps interactable as the inverse of the disabled variable, and assigns it only when
			// they disagree.
			if (disabledVariable != null && disabledVariable.BooleanValue == interactable) interactable = !interactable;
			// While the pointer is held the stored value is not read back, so it cannot overwrite
			// the value being dragged.
			if (!isPlayerEditing) ReadVariables();
			base.Update();
		}


		public void ReadVariables() {
			if (valueVariable != null) {
				// Passing false updates the value without raising onValueChanged, so reading never
				// writes back through SliderChanged.
				Set(GetValue(valueVariable), false);
			}
			if (minVariable != null) minValue = GetValue(minVariable);
			if (maxVariable != null) maxValue = GetValue(maxVariable);
		}


		private float GetValue(GVar var) {
			if (wholeNumbers) return var.IntegerValue;
			else return var.floatVal;
		}


		private void SliderChanged(float value) {
			// Rounded before storing because whole-number sliders keep their value in the integer
			// field.
			if (wholeNumbers) valueVariable.SetValue(Mathf.RoundToInt(value), SetVarMethod.SetValue);
			else valueVariable.SetFloatValue(value, SetVarMethod.SetValue);
		}



		// Fixes bug of slider reacting too early when just entering its bounds
		public override void OnPointerEnter(PointerEventData eventData) {
			ChangePosition(eventData);
			base.OnPointerEnter(eventData);
		}


		public override void OnPointerExit(PointerEventData eventData) {
			ChangePosition(eventData);
			base.OnPointerExit(eventData);
		}


		public override void OnPointerDown(PointerEventData eventData) {
			isPlayerEditing = true;
			ChangePosition(eventData);
			base.OnPointerDown(eventData);
		}


		public override void OnPointerUp(PointerEventData eventData) {
			isPlayerEditing = false;
			ChangePosition(eventData);
			base.OnPointerUp(eventData);
		}


		public override void OnDrag(PointerEventData eventData) {
			ChangePosition(eventData);
			base.OnDrag(eventData);
		}
	}
}
