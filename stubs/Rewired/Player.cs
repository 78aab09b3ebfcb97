// Plain stand-in for the Rewired input library: Player (actions read by name from the player's controllers).
using System.Linq;

namespace Rewired
{
	public class Player
	{
		public readonly ControllerHelper controllers = new ControllerHelper();

		public bool GetButton(string actionName) { return All.Any(c => c.GetButton(actionName)); }
		public bool GetButtonDown(string actionName) { return All.Any(c => c.GetButtonDown(actionName)); }
		public bool GetButtonUp(string actionName) { return All.Any(c => c.GetButtonUp(actionName)); }
		public bool GetAnyButton() { return All.Any(c => c.GetAnyButton()); }

		public float GetAxis(string actionName)
		{
			foreach (Controller c in All)
				if (c.GetAxis(actionName) != 0f) return c.GetAxis(actionName);
			return 0f;
		}

		// Test hooks: press or release an action's button, or move an axis, on this player's controller of the given type.
		// A press or release is seen from the next frame on: GetButtonDown/Up are true for that one frame.
		public void SetButton(string actionName, bool pressed, ControllerType from = ControllerType.Keyboard) { ReInput.controllers.Get(from).SetButton(actionName, pressed); }
		public void SetAxis(string actionName, float value, ControllerType from = ControllerType.Keyboard) { ReInput.controllers.Get(from).SetAxis(actionName, value); }

		static System.Collections.Generic.List<Controller> All { get { return ReInput.controllers.all; } }

		public class ControllerHelper
		{
			public Controller GetLastActiveController() { return ReInput.controllers.lastActive; }
		}
	}
}
