// Stand-in for the game engine's rendering, sound and animation components. Nothing is drawn or
// played: they keep the state the scripts set and read (sprite, colour, bounds, camera mapping,
// particle and sound flags, animator states).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>From the sprite's size, pivot and the object's scale.</summary>
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale, size = sprite.size;
				Vector3 centre = new Vector3((0.5f - sprite.pivot.x) * size.x * s.x, (0.5f - sprite.pivot.y) * size.y * s.y, 0);
				// Rotation is ignored here; Unity's bounds enclose the rotated sprite.
				return new Bounds(transform.position + centre, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		/// <summary>
		/// Playing never ends on its own here; a non-looping Unity system stops after its duration.
		/// Clear and Simulate do nothing.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }
		public void Simulate(float t) { }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop, mute;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Stays playing until Stop is called, even with no clip; Unity stops when the clip ends.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 4;

		public static Camera main
		{
			get
			{
				// The camera's enabled flag is not checked here; Unity's Camera.main takes only an
				// enabled camera.
				GameObject go = Engine.AllObjects(true).FirstOrDefault(g => g.tag == "MainCamera" && g.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// Assumes an orthographic camera with no rotation.
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		/// <summary>The texture sits at its viewport position plus its pixel inset.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public static class GUI
	{
		static readonly List<KeyValuePair<Rect, Texture2D>> boxes = new List<KeyValuePair<Rect, Texture2D>>();

		/// <summary>The boxes drawn in the last frame's OnGUI.</summary>
		public static IList<KeyValuePair<Rect, Texture2D>> Boxes { get { return boxes.AsReadOnly(); } }

		internal static void BeginFrame() { boxes.Clear(); }

		public static void Box(Rect position, Texture2D image) { boxes.Add(new KeyValuePair<Rect, Texture2D>(position, image)); }
	}

	/// <summary>The state machine an animator runs: states, trigger transitions ("" as the
	/// source means any state), and a method sent on entering a state.</summary>
	public class AnimatorController
	{
		public string defaultState;
		public List<string[]> transitions = new List<string[]>();
		public Dictionary<string, string> enterEvents = new Dictionary<string, string>();

		public AnimatorController(string defaultState) { this.defaultState = defaultState; }

		public AnimatorController Transition(string from, string trigger, string to) { transitions.Add(new[] { from, trigger, to }); return this; }
		public AnimatorController OnEnter(string state, string method) { enterEvents[state] = method; return this; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		public AnimatorController controller;
		[NonSerialized] string state;
		[NonSerialized] Dictionary<string, int> ints = new Dictionary<string, int>();
		[NonSerialized] HashSet<string> triggers = new HashSet<string>();

		string State { get { return state ?? (state = controller.defaultState); } }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = State }; }
		/// <summary>
		/// Stored only: no transition reads these values here, unlike Unity's transition
		/// conditions.
		/// </summary>
		public void SetInteger(string name, int value) { ints[name] = value; }

		/// <summary>A set trigger waits until a transition from the current state takes it.</summary>
		public void SetTrigger(string name)
		{
			triggers.Add(name);
			string[] t = controller.transitions.FirstOrDefault(x => (x[0] == "" || x[0] == State) && triggers.Contains(x[1]));
			if (t == null) return;
			triggers.Remove(t[1]);
			state = t[2];
			string method;
			if (controller.enterEvents.TryGetValue(state, out method)) gameObject.SendMessage(method);
		}
	}
}
