// Plain stand-in for the Rewired input library: ReInput (one player, a keyboard, a mouse and a joystick; no device).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		public static bool isReady { get; private set; }
		public static event Action InitializedEvent;
		public static PlayerHelper players { get; private set; }
		public static ControllerHelper controllers { get; private set; }
		public static TouchHelper touch { get; private set; }

		// Called by the start or a test in place of the library's input manager; a second call starts afresh.
		public static void Init()
		{
			controllers = new ControllerHelper();
			players = new PlayerHelper();
			touch = new TouchHelper();
			isReady = true;
			InitializedEvent?.Invoke();
		}

		public class PlayerHelper
		{
			readonly Player player = new Player();

			public Player GetPlayer(int playerId) { return playerId == 0 ? player : null; }
		}

		public class ControllerHelper
		{
			internal readonly List<Controller> all = new List<Controller> { new Controller(ControllerType.Keyboard), new Controller(ControllerType.Mouse), new Joystick() };
			internal Controller lastActive;

			public bool GetAnyButton(ControllerType type) { return all.Any(c => c.type == type && c.GetAnyButton()); }
			public T GetLastActiveController<T>() where T : Controller { return lastActive as T; }
			internal Controller Get(ControllerType type) { return all.First(c => c.type == type); }
		}

		public class TouchHelper
		{
			public struct Touch
			{
				public Vector2 deltaPosition;
			}

			public readonly List<Touch> touches = new List<Touch>();
			public int touchCount { get { return touches.Count; } }
			public Touch GetTouch(int index) { return touches[index]; }
		}
	}
}
