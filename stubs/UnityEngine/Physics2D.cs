// Stand-in for the game engine's 2D physics, kept plain: axis-aligned boxes, bodies under gravity
// pushed out of solid boxes along the shallower axis, collision and trigger messages, ray and line
// casts on a layer mask.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Colliders" };

		public static int NameToLayer(string name) { return Array.IndexOf(layers, name); }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		internal override Bounds WorldBounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// Rotation is ignored here, so the box stays axis-aligned; in Unity the box turns
				// with its transform.
				return new Bounds(transform.position + Vector3.Scale(s, offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Collider2D collider;
		public float distance;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>
		/// Gravity is fixed in this stub; Unity's Physics2D.gravity can be set, and each body has
		/// its own gravity scale.
		/// </summary>
		static readonly Vector2 gravity = new Vector2(0, -9.81f);

		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Clear() { touching.Clear(); }

		static List<Collider2D> Colliders()
		{
			return Engine.AllObjects(true).SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
		}

		static bool Overlap(Bounds a, Bounds b, out float dx, out float dy)
		{
			dx = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
			dy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
			return dx > 0 && dy > 0;
		}

		internal static void Step(float dt)
		{
			List<Collider2D> colliders = Colliders();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			var contacts = new List<Tuple<Collider2D, Collider2D>>();

			foreach (Collider2D body in colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() != null))
			{
				Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
				rb.velocity += gravity * dt;
				body.transform.position += (Vector3)(rb.velocity * dt);
				for (int pass = 0; pass < 4; pass++)
				{
					bool pushed = false;
					foreach (Collider2D solid in colliders)
					{
						if (solid == body || solid.isTrigger || solid.gameObject == body.gameObject) continue;
						Bounds a = body.WorldBounds, b = solid.WorldBounds;
						float dx, dy;
						if (!Overlap(a, b, out dx, out dy)) continue;
						if (!contacts.Any(t => t.Item1 == body && t.Item2 == solid)) contacts.Add(Tuple.Create(body, solid));
						pushed = true;
						if (dy <= dx)
						{
							float dir = a.center.y >= b.center.y ? 1 : -1;
							body.transform.position += new Vector3(0, dir * dy, 0);
							if (rb.velocity.y * dir < 0) rb.velocity.y = 0;
						}
						else
						{
							float dir = a.center.x >= b.center.x ? 1 : -1;
							body.transform.position += new Vector3(dir * dx, 0, 0);
							if (rb.velocity.x * dir < 0) rb.velocity.x = 0;
						}
					}
					if (!pushed) break;
				}
			}

			// triggers: pairs where one is a trigger and one of the two carries a body
			List<Collider2D> moving = colliders.Where(c => c.GetComponent<Rigidbody2D>() != null).ToList();
			foreach (Collider2D a in moving)
				foreach (Collider2D b in colliders)
				{
					if (a == b || a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
					float dx, dy;
					if (Overlap(a.WorldBounds, b.WorldBounds, out dx, out dy)) now.Add(Tuple.Create(a, b));
				}
			foreach (var pair in contacts) now.Add(pair);

			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Message(pair, "Enter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) if (pair.Item1 && pair.Item2) Message(pair, "Exit");
			touching = now;
		}

		static void Message(Tuple<Collider2D, Collider2D> pair, string phase)
		{
			// Collision pairs reach only the Enter branch here; Unity also sends OnCollisionExit2D
			// and the Stay messages for collisions and triggers, which this stub never sends.
			if (pair.Item1.isTrigger || pair.Item2.isTrigger)
			{
				Engine.Send(pair.Item1.gameObject, "OnTrigger" + phase + "2D", pair.Item2);
				Engine.Send(pair.Item2.gameObject, "OnTrigger" + phase + "2D", pair.Item1);
			}
			else if (phase == "Enter")
			{
				Engine.Send(pair.Item1.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Item2.gameObject });
				Engine.Send(pair.Item2.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Item1.gameObject });
			}
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 d = direction * (1f / direction.magnitude);
			return Cast(origin, d, distance, layerMask);
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			Vector2 delta = end - start;
			float length = delta.magnitude;
			return length <= 0 ? new RaycastHit2D() : Cast(start, delta * (1f / length), length, layerMask);
		}

		/// <summary>The nearest box on the mask that the segment enters (slab test); a start inside
		/// a box hits it there, a segment that only touches a face does not.</summary>
		static RaycastHit2D Cast(Vector2 origin, Vector2 d, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
			foreach (Collider2D c in Colliders())
			{
				// Only the mask is checked; Unity's query settings and the layer collision matrix
				// play no part here.
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.WorldBounds;
				float tMin = 0, tMax = distance;
				if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref tMin, ref tMax) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref tMin, ref tMax)) continue;
				if (tMin < best.distance) best = new RaycastHit2D { collider = c, distance = tMin, point = origin + d * tMin };
			}
			return best.collider == null ? new RaycastHit2D() : best;
		}

		static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			tMin = Math.Max(tMin, Math.Min(t1, t2));
			tMax = Math.Min(tMax, Math.Max(t1, t2));
			return tMin < tMax;
		}
	}
}
