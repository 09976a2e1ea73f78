// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): just what the game's scripts call, run headless by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The hierarchy lives in plain lists: the Transform is attached first as components[0], and
	/// Engine holds the roots. Changes of activation, enabled flag, parent or components call
	/// Engine.Refresh to send lifecycle messages, and IsGone makes destroyed objects equal null.
	/// </summary>
	public enum HideFlags { None = 0, HideInHierarchy = 1 }

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		internal bool destroyed;

		internal virtual bool IsGone { get { return destroyed; } }

		static bool IsNull(Object o) { return (object)o == null || o.IsGone; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsGone; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives the bare name here, unlike Unity, which appends the type in brackets.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>
		/// Only a GameObject or a Component can be cloned here; any other Object fails the cast,
		/// unlike Unity.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone(original); }

		public static void Destroy(Object obj) { Engine.Destroy(obj, false); }
		public static void DestroyImmediate(Object obj) { Engine.Destroy(obj, true); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.AllObjects(true).SelectMany(go => go.components.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, isAsset;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Transform t = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(t);
			Engine.AddRoot(this);
			foreach (Type type in types) if (type != typeof(RectTransform)) AddComponent(type);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !IsGone && !isAsset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Refresh(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject go in Engine.Tree(this, true)) { T c = go.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return Engine.Tree(this, true).SelectMany(go => go.components.OfType<T>()).ToArray(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		/// <summary>
		/// A method that no script has is silently ignored here, unlike Unity, whose SendMessage
		/// logs an error by default.
		/// </summary>
		public void SendMessage(string methodName, object value = null) { Engine.Send(this, methodName, value); }

		public static GameObject Find(string name) { return Engine.AllObjects(true).FirstOrDefault(go => go.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.AllObjects(true).FirstOrDefault(go => go.tag == tag); }
	}

	public class Component : Object
	{
		internal GameObject go;

		internal override bool IsGone { get { return destroyed || (object)go == null || go.destroyed; } }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public new string name { get { return go.name; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Collider2D collider2D { get { return go.collider2D; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		[NonSerialized] internal bool awoken, live, started;

		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; if (go != null) Engine.Refresh(go); }
		}
		public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal Coroutine waitingFor;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 local, scale = Vector3.one;
		Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
		}

		public Vector3 position
		{
			// World position follows only parent positions and scales; there is no rotation,
			// unlike Unity.
			get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
			set { local = parentTransform == null ? value : Vector3.Divide(value - parentTransform.position, parentTransform.lossyScale); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position, worldScale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.RemoveRoot(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else Engine.AddRoot(gameObject);
			if (worldPositionStays)
			{
				if (newParent != null) scale = Vector3.Divide(worldScale, newParent.lossyScale);
				position = world;
			}
			Engine.Refresh(gameObject);
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentTransform) if (t == p) return true;
			return false;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Matches a direct child by name only, so a path with slashes finds nothing here, unlike
		/// Unity's Transform.Find.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(t => t.name == name); }
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 30);
	}
}
