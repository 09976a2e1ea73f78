// Stand-in for the game engine's UI components (UnityEngine.UI Text, Image, Button) and its
// events (UnityEngine.Events.UnityEvent, with calls kept as target and method name as the engine
// saves them, so that a copied prefab calls its own copies).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<Tuple<Object, string, object>> calls = new List<Tuple<Object, string, object>>();
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		/// <summary>A call saved with the scene or prefab: target, method name, argument.</summary>
		public void AddPersistentListener(Object target, string method, object argument = null) { calls.Add(Tuple.Create(target, method, argument)); }

		public void Invoke()
		{
			foreach (var call in calls.ToList())
			{
				if (!call.Item1) continue;
				MethodInfo m = call.Item1.GetType().GetMethods().First(x => x.Name == call.Item2 && x.GetParameters().Length == (call.Item3 == null ? 0 : 1));
				try { m.Invoke(call.Item1, call.Item3 == null ? null : new[] { call.Item3 }); }
				catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
			}
			foreach (UnityAction listener in listeners.ToList())
			{
				try { listener(); }
				catch (Exception e) { Engine.Report(e); }
			}
		}

		internal UnityEvent Copy(Dictionary<Object, Object> map)
		{
			UnityEvent copy = new UnityEvent();
			foreach (var call in calls) copy.calls.Add(Tuple.Create((Object)Engine.CopyValue(call.Item1, map), call.Item2, call.Item3));
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public bool raycastTarget = true;
	}

	public class Text : Graphic
	{
		public string text = "";
		public Text() { raycastTarget = false; }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
		public Image image { get { return GetComponent<Image>(); } }
	}
}
