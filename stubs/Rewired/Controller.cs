// Plain stand-in for the Rewired input library: controllers, their types, and button and axis state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
	public enum ControllerType { Keyboard, Mouse, Joystick, Custom }

	/// <summary>
	/// Elements here are keyed by action name, so Player reads actions straight off its
	/// controllers; in Rewired, a controller's buttons and axes are hardware elements that
	/// controller maps bind to actions.
	/// </summary>
	public class Controller
	{
		// A change made in frame n takes effect in frame n + 1, the frame whose Update first sees it.
		internal class Element
		{
			public string name;
			public bool held, before;
			public float value, activeSince;
			public int frame = int.MinValue;

			public bool Held { get { return Time.frameCount >= frame ? held : before; } }
		}

		public readonly ControllerType type;
		internal readonly List<Element> buttons = new List<Element>();
		internal readonly List<Element> axes = new List<Element>();

		internal Controller(ControllerType type) { this.type = type; }

		internal bool GetButton(string name) { Element e = Find(buttons, name, false); return e != null && e.Held; }
		internal bool GetButtonDown(string name) { Element e = Find(buttons, name, false); return e != null && e.frame == Time.frameCount && e.held && !e.before; }
		internal bool GetButtonUp(string name) { Element e = Find(buttons, name, false); return e != null && e.frame == Time.frameCount && !e.held && e.before; }
		internal bool GetAnyButton() { return buttons.Any(e => e.Held); }
		internal float GetAxis(string name) { Element e = Find(axes, name, false); return e == null ? 0f : e.value; }

		internal void SetButton(string name, bool pressed)
		{
			Element e = Find(buttons, name, true);
			e.before = e.Held;
			e.held = pressed;
			e.frame = Time.frameCount + 1;
			if (pressed) ReInput.controllers.lastActive = this;
		}

		internal void SetAxis(string name, float value)
		{
			Element e = Find(axes, name, true);
			if (e.value == 0f) e.activeSince = Time.time;
			e.value = value;
			if (value != 0f) ReInput.controllers.lastActive = this;
		}

		static Element Find(List<Element> list, string name, bool add)
		{
			Element e = list.FirstOrDefault(x => x.name == name);
			if (e == null && add) list.Add(e = new Element { name = name });
			return e;
		}
	}

	public class Joystick : Controller
	{
		public Guid hardwareTypeGuid;

		internal Joystick() : base(ControllerType.Joystick)
		{
			foreach (string stick in new[] { "Horizontal", "Vertical", "CursorHorizontal", "CursorVertical" }) SetAxis(stick, 0f);
		}

		public IList<float> Axes { get { return axes.Select(a => a.value).ToList(); } }

		public float GetAxisTimeActive(int index) { return axes[index].value == 0f ? 0f : Time.time - axes[index].activeSince; }
	}
}
