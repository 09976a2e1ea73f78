// Stand-in for the game engine's player loop: scene roots, the scripts' messages found by name,
// activation, Instantiate, Destroy, Invoke, coroutines, scene loads and the frame. The console
// host in stubs/Host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scripts headless. Objects built inside Build stay asleep until the outermost Build
	/// ends. Refresh then sends Awake, OnEnable and OnDisable as activation changes. Each Step
	/// advances the clock and calls Start, physics, Update, due Invokes, coroutines and OnGUI in
	/// that order, then carries out queued destroys and a pending level load. The roots, deferred
	/// destroys, invokes and coroutines are shared static lists, and Reset empties them.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>> invokes = new List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;
		static readonly List<GameObject> made = new List<GameObject>();
		static bool buildingAsset;
		static string pendingLevel;

		/// <summary>Builds a scene's objects by name; set by the host.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Builds a prefab by its Resources path, or returns null; set by the host.</summary>
		public static Func<string, GameObject> PrefabBuilder;
		public static int Errors;

		/// <summary>Destroys everything and starts the clock again, for a new start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToList()) Destroy(go, true);
			roots.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			pendingLevel = null;
			Resources.Clear();
			Time.Reset();
			Input.Clear();
			Physics2D.Clear();
		}

		/// <summary>Runs build with waking held back; the objects built wake afterwards, or become
		/// prefabs when asset is true.</summary>
		public static void Build(Action build, bool asset = false)
		{
			bool wasAsset = buildingAsset;
			building++;
			buildingAsset = asset;
			try { build(); }
			finally { building--; buildingAsset = wasAsset; }
			if (building > 0) return;
			List<GameObject> built = made.Select(go => go.transform.root.gameObject).Distinct().ToList();
			made.Clear();
			foreach (GameObject go in built) Refresh(go);
		}

		internal static void AddRoot(GameObject go)
		{
			if (buildingAsset) go.isAsset = true;
			if (building > 0 && !made.Contains(go)) made.Add(go);
			if (!go.isAsset && !roots.Contains(go)) roots.Add(go);
		}
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		public static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
		{
			if (activeOnly && !go.activeInHierarchy) yield break;
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject, activeOnly)) yield return g;
		}

		public static IEnumerable<GameObject> AllObjects(bool activeOnly)
		{
			return roots.ToList().SelectMany(r => Tree(r, activeOnly));
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return AllObjects(true).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.live).ToList();
		}

		// ---- messages ----

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[key] = m;
		}

		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator routine) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		internal static void Report(Exception e)
		{
			Errors++;
			Console.WriteLine("[Exception] " + e);
		}

		internal static void Send(GameObject go, string name, object arg)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (b.isActiveAndEnabled) Call(b, name, arg);
		}

		public static void Broadcast(string name, object arg)
		{
			foreach (MonoBehaviour b in Live()) if (b.live) Call(b, name, arg);
		}

		// ---- activation ----

		/// <summary>Brings every behaviour of the tree in line with its activation: Awake the
		/// first time, OnEnable and OnDisable on each change.</summary>
		internal static void Refresh(GameObject root)
		{
			if (building > 0 || root.isAsset) return;
			foreach (GameObject go in Tree(root, false).ToList())
			{
				foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
				{
					bool on = b.enabled && go.activeInHierarchy;
					MonoBehaviour mb = b as MonoBehaviour;
					if (on && !b.live)
					{
						b.live = true;
						// A disabled script on an active object gets no Awake here until it is
						// enabled, unlike Unity, which calls Awake once the object is active,
						// whatever the script's enabled flag.
						if (!b.awoken) { b.awoken = true; if (mb != null) Call(mb, "Awake"); }
						if (mb != null && b.live) Call(mb, "OnEnable");
					}
					else if (!on && b.live)
					{
						b.live = false;
						coroutines.RemoveAll(c => c.owner == b);
						if (mb != null) Call(mb, "OnDisable");
					}
				}
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() =>
			{
				copy = CopyTree(source, null, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
				copy.transform.position = source.transform.position;
			});
			return original is Component oc ? map[oc] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.isAsset = false;
			go.tag = source.tag; go.layer = source.layer; go.active = source.active;
			map[source] = go; map[source.transform] = go.transform;
			if (source.transform is RectTransform rs) ((RectTransform)go.transform).sizeDelta = rs.sizeDelta;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			foreach (Component comp in source.components.Skip(1))
			{
				Component nc = (Component)Activator.CreateInstance(comp.GetType(), true);
				go.Attach(nc);
				map[comp] = nc;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static readonly Type[] baseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		/// <summary>Copies the fields the engine would save with the object: every field of its own
		/// components, the public ones of scripts; references into the tree point at the copies.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour && !(from.GetType().Namespace ?? "").StartsWith("UnityEngine");
			for (Type t = from.GetType(); !baseTypes.Contains(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Non-public script fields are skipped even when marked to be serialized,
					// unlike Unity's Instantiate, which copies private fields marked
					// SerializeField.
					if (f.IsDefined(typeof(NonSerializedAttribute)) || (script && !f.IsPublic)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
		}

		internal static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value is Events.UnityEvent e) return e.Copy(map);
			return value;
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj, bool now)
		{
			if (!obj) return;
			if (!now) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); return; }
			if (obj is GameObject go)
			{
				foreach (GameObject g in Tree(go, false).Reverse().ToList()) Finish(g.components);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				foreach (GameObject g in Tree(go, false).ToList()) g.destroyed = true;
			}
			else if (obj is Component c)
			{
				Finish(new List<Component> { c });
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void Finish(List<Component> components)
		{
			foreach (Behaviour b in components.OfType<Behaviour>().ToList())
			{
				coroutines.RemoveAll(c => c.owner == b);
				invokes.RemoveAll(i => i.Value.Key == b);
				MonoBehaviour mb = b as MonoBehaviour;
				if (b.live) { b.live = false; if (mb != null) Call(mb, "OnDisable"); }
				if (b.awoken && mb != null) Call(mb, "OnDestroy");
			}
		}

		// ---- Invoke and coroutines ----

		internal static void Invoke(MonoBehaviour b, string name, float delay)
		{
			invokes.Add(new KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>(Time.time + delay, new KeyValuePair<MonoBehaviour, string>(b, name)));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			// Only a yielded Coroutine holds the routine back. Any other yielded value resumes it
			// on the next Step, so a timed wait lasts one frame here, unlike Unity, which waits
			// out the time.
			c.waitingFor = c.routine.Current as Coroutine;
		}

		// ---- scenes ----

		public static void LoadLevel(string name) { pendingLevel = name; }

		public static void LoadScene(string name)
		{
			foreach (GameObject go in roots.ToList()) if (!go.keep) Destroy(go, true);
			Application.loadedLevelName = name;
			Build(() => SceneBuilder(name));
		}

		// ---- the frame ----

		public static void Step()
		{
			Time.Advance();

			foreach (MonoBehaviour b in Live()) if (b.live && !b.started) { b.started = true; Call(b, "Start"); }

			if (Time.timeScale > 0) Physics2D.Step(Time.deltaTime);

			foreach (MonoBehaviour b in Live()) if (b.live && b.started) Call(b, "Update");

			foreach (var due in invokes.Where(i => i.Key <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (due.Value.Key) Call(due.Value.Key, due.Value.Value);
			}

			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && (c.waitingFor == null || c.waitingFor.done)) Advance(c);

			GUI.BeginFrame();
			foreach (MonoBehaviour b in Live()) if (b.live) Call(b, "OnGUI");

			foreach (Object o in toDestroy.ToList()) Destroy(o, true);
			toDestroy.Clear();

			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}
	}
}
