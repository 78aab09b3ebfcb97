// Plain stand-in for the Unity engine: GameObject.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Scene ownScene;
		public Scene scene { get { return transform.root.gameObject.ownScene; } }
		internal bool active = true, building;

		public int layer;
		/// <summary>
		/// Any string can be set as the tag here, while Unity throws when the tag is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			ownScene = Engine.activeScene;
			Engine.objects.Add(this);
			AttachTransform(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			foreach (Type t in types)
				if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
		}

		internal void AttachTransform(Transform t)
		{
			t.gameObject = this;
			if (components.Count > 0) components[0] = t;
			else components.Add(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && !building && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == active) return;
			active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// DisallowMultipleComponent is never checked here, so a second copy is always added, where
		/// Unity refuses it and returns null.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
			if (type == typeof(RectTransform))
			{
				if (transform is RectTransform rt) return rt;
				RectTransform n = new RectTransform();
				n.CopyFrom(transform);
				AttachTransform(n);
				return n;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Engine.InitSerialized(c);
			components.Add(c);
			Engine.RefreshComponent(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.FindInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.FindAllInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.SendMessage(this, methodName, value, options);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null && o.name == parts[0] && o.activeInHierarchy).ToList())
				{
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return root;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
