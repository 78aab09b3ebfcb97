// Plain stand-in for the Unity engine: event data and MoveDirection.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// PointerEventData here holds only a position and a click count, far fewer fields than
	/// Unity's.
	/// </summary>
	public enum MoveDirection { Left, Up, Right, Down, None }

	public class BaseEventData
	{
		public readonly EventSystem eventSystem;
		public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public int clickCount = 1;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public class AxisEventData : BaseEventData
	{
		public MoveDirection moveDir = MoveDirection.None;
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
	}
}
