// Plain stand-in for the Unity engine: UIBehaviour, EventSystem and input modules.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	/// <summary>
	/// Unlike Unity's, it has no per-frame update, so no input module runs and no navigation event
	/// is sent.
	/// </summary>
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> systems = new List<EventSystem>();
		public static EventSystem current { get { return systems.Count > 0 ? systems[0] : null; } }

		public GameObject firstSelectedGameObject;
		public bool sendNavigationEvents = true;
		GameObject selected;
		bool selecting;

		public GameObject currentSelectedGameObject { get { return selected; } }
		public bool alreadySelecting { get { return selecting; } }

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

		// Deselects the old object and selects the new one through their ISelect/IDeselectHandler components.
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			// A nested call returns silently here; Unity logs an error first.
			if (selecting || selected == this.selected) return;
			selecting = true;
			ExecuteEvents.Execute(this.selected, pointer, ExecuteEvents.deselectHandler);
			this.selected = selected;
			ExecuteEvents.Execute(selected, pointer, ExecuteEvents.selectHandler);
			selecting = false;
		}

		protected override void OnEnable() { systems.Add(this); }
		protected override void OnDisable() { systems.Remove(this); }

		protected override void Start()
		{
			if (selected == null && firstSelectedGameObject != null) SetSelectedGameObject(firstSelectedGameObject);
		}
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		public virtual void DeactivateModule() { }
	}

	// No pointer or drag is tracked here, so deactivating has nothing to end.
	public class StandaloneInputModule : BaseInputModule
	{
	}
}
