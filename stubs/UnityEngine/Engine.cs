// Plain stand-in for the Unity engine: the player loop (objects, lifecycle, frames, coroutines, destroy, instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public static float frameStep = 1f / 60f;
		public static List<string> sceneNames = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static Scene activeScene = new Scene("", 0, 1);
		internal static readonly Scene dontDestroyScene = new Scene("DontDestroyOnLoad", -1, -1);
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void PlayFrame()
		{
			Time.Advance(frameStep);
			List<MonoBehaviour> live = behaviours.Where(b => b.live).OrderBy(Order).ToList();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.live)
				{
					b.started = true;
					Call(b, "Start");
				}
			float frameDelta = Time.deltaTime;
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in live)
					if (b.started && b.live) Call(b, "FixedUpdate");
				foreach (Coroutine c in coroutines.ToList())
					if (!c.done && c.fixedUpdate)
					{
						c.fixedUpdate = false;
						Step(c);
					}
			}
			Time.deltaTime = frameDelta;
			foreach (MonoBehaviour b in live)
				if (b.started && b.live) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && !c.endOfFrame && !c.fixedUpdate && c.lastFrame != Time.frameCount && Ready(c)) Step(c);
			foreach (MonoBehaviour b in live)
				if (b.started && b.live) Call(b, "LateUpdate");
			foreach (EventType t in new[] { EventType.Layout, EventType.Repaint })
			{
				Event.current.type = t;
				foreach (MonoBehaviour b in live)
					if (b.started && b.live) Call(b, "OnGUI");
			}
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.endOfFrame)
				{
					c.endOfFrame = false;
					Step(c);
				}
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToList())
				if (d.Value <= Time.time)
				{
					pendingDestroy.Remove(d);
					DestroyNow(d.Key);
				}
			Input.EndFrame();
		}

		// The host's part between two runs of the game: unloads every object, kept ones too (and those
		// that an OnDisable makes while unloading).
		public static void Reset()
		{
			while (objects.Exists(o => o.transform.parent == null))
				foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			activeScene = new Scene("", 0, 1);
			Time.time = Time.fixedTime = Time.unscaledTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
		}

		static int Order(MonoBehaviour b)
		{
			DefaultExecutionOrder o = (DefaultExecutionOrder)Attribute.GetCustomAttribute(b.GetType(), typeof(DefaultExecutionOrder));
			return o == null ? 0 : o.order;
		}

		internal static MethodInfo FindMethod(Type type, string name, int args = -1)
		{
			string key = type.FullName + ":" + name + ":" + args;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && (args < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == args));
			return methods[key] = m;
		}

		internal static void Call(Object target, string name)
		{
			MethodInfo m = FindMethod(target.GetType(), name, 0);
			if (m == null) return;
			try
			{
				object r = m.Invoke(target, null);
				// Any message that returns IEnumerator becomes a coroutine here, so an IEnumerator
				// Update would start a new one every frame; Unity runs Start this way but never
				// Awake or Update.
				if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
			}
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in go.components.ToList())
			{
				MethodInfo m = FindMethod(c.GetType(), name);
				if (!(c is MonoBehaviour) || m == null) continue;
				found = true;
				try
				{
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
				}
				catch (TargetInvocationException ex)
				{
					Debug.LogException(ex.InnerException);
				}
			}
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToList()) RefreshComponent(c);
			foreach (Transform t in go.transform.children.ToList()) Refresh(t.gameObject);
		}

		internal static void RefreshComponent(Component c)
		{
			bool active = c.go != null && c.go.activeInHierarchy && !c.destroyed;
			if (active && !c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour mb) behaviours.Add(mb);
				Call(c, "Awake");
			}
			bool live = active && c.awoken && (!(c is Behaviour b) || b.enabled);
			if (live == c.live) return;
			c.live = live;
			if (!active && c is MonoBehaviour m) StopCoroutines(m, x => true);
			Call(c, live ? "OnEnable" : "OnDisable");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in coroutines.Where(x => x.owner == (object)owner && match(x)).ToList())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor != null) return c.waitFor.done;
			return Time.time >= c.resumeTime;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			c.waitFor = null;
			c.resumeTime = float.MinValue;
			while (c.stack.Count > 0 && !c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					break;
				}
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
				else if (y is WaitForEndOfFrame) c.endOfFrame = true;
				else if (y is WaitForFixedUpdate) c.fixedUpdate = true;
				else if (y is Coroutine inner)
				{
					if (inner.done) continue;
					c.waitFor = inner;
				}
				else if (y is IEnumerator e)
				{
					c.stack.Push(e);
					continue;
				}
				return;
			}
			c.done = true;
			coroutines.Remove(c);
			foreach (Coroutine w in coroutines.Where(x => x.waitFor == c).ToList()) Step(w);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj != null) pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				go.transform.SetParent(null, false);
				go.active = false;
				Refresh(go);
				Kill(go);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b) b.enabled = false;
				c.destroyed = true;
				RefreshComponent(c);
				if (c.awoken) Call(c, "OnDestroy");
				c.go.components.Remove(c);
				if (c is MonoBehaviour mb) behaviours.Remove(mb);
			}
			else obj.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components.ToList())
			{
				c.destroyed = true;
				if (c.awoken) Call(c, "OnDestroy");
				if (c is MonoBehaviour mb) behaviours.Remove(mb);
			}
			foreach (Transform t in go.transform.children.ToList()) Kill(t.gameObject);
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in objects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
			}
			return found;
		}

		internal static void LoadScene(Scene scene)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && o.scene.handle != dontDestroyScene.handle).ToList())
				DestroyNow(go);
			activeScene = scene;
		}

		internal static Object Clone(Object original, Transform parent)
		{
			if (original is GameObject || original is Component)
			{
				GameObject source = (original as GameObject) ?? ((Component)original).gameObject;
				Dictionary<object, object> map = new Dictionary<object, object>();
				GameObject copy = CloneTree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<object, object> p in map.ToList())
					if (p.Key is Component from) CopyFields(from, p.Value, map);
				if (parent != null) copy.transform.SetParent(parent, false);
				copy.building = false;
				Refresh(copy);
				return (Object)map[original];
			}
			return original.CloneObject();
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name) { building = true, active = source.active, layer = source.layer, tag = source.tag };
			map[source] = go;
			if (source.transform is RectTransform) go.AttachTransform(new RectTransform());
			foreach (Component c in source.components)
			{
				Component n = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (!(c is Transform))
				{
					n.gameObject = go;
					go.components.Add(n);
				}
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
				map[c] = n;
			}
			foreach (Transform t in source.transform.children)
			{
				GameObject child = CloneTree(t.gameObject, map);
				child.building = false;
				child.transform.SetParent(go.transform, false);
			}
			return go;
		}

		static readonly Type[] baseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
		{
			for (Type t = from.GetType(); t != null && !baseTypes.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool stand = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
					if (t == typeof(Transform) && f.Name != "lp" && f.Name != "localRotation" && f.Name != "localScale") continue;
					if (!stand && (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
					object v = f.GetValue(from);
					// UnityEvent fields are skipped, so a clone keeps whatever its own constructor
					// gave; Unity's Instantiate copies an event's serialized listeners.
					if (v is Events.UnityEventBase || v is Delegate || !stand && !Serialized(f.FieldType)) continue;
					f.SetValue(to, Copy(v, map, depth));
				}
		}

		// As the engine's serializer does, a new component's serialized arrays, lists and plain serializable classes start empty, not null.
		internal static void InitSerialized(Component c)
		{
			for (Type t = c.GetType(); t != null && !baseTypes.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.GetValue(c) != null || f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serialized(ft)) continue;
					if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType || ft.IsClass && !ft.IsAbstract && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
						f.SetValue(c, Activator.CreateInstance(ft));
				}
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			// Nested containers and any struct count as serialized here, so Instantiate copies
			// jagged or multidimensional arrays, lists of lists and structs lacking
			// [Serializable]; Unity's serializer skips all of these.
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsSerializable && !t.IsGenericType;
		}

		static object Copy(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is GameObject || v is Component || depth > 8) return v;
			if (v is Array a)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(Copy(x, map, depth + 1));
				return n;
			}
			if (v is Object || !v.GetType().IsSerializable || v.GetType().Namespace?.StartsWith("System") == true) return v;
			object copy = RuntimeHelpers.GetUninitializedObject(v.GetType());
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
