// Stand-in for Unity's physics as the scripts use it: box colliders with world bounds, raycasts
// against the nearest collider on a layer mask, trigger and 2D collision messages when two colliders
// begin to overlap, and Rigidbody2D velocity moved by forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 Center => Vector3.zero;
		internal virtual Vector3 Size => Vector3.zero;

		public Bounds bounds
		{
			get
			{
				Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = Center + Vector3.Scale(Size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 w = transform.TransformPoint(corner);
					min = Vector3.Min(min, w);
					max = Vector3.Max(max, w);
				}
				return new Bounds((min + max) / 2, max - min);
			}
		}

		internal bool Usable => enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.IsAsset;

		/// <summary>Distance along the segment to where it enters the box, in the collider's own space; null if it misses or starts inside.</summary>
		internal float? Enter(Vector3 from, Vector3 to, float length)
		{
			Vector3 a = transform.InverseTransformPoint(from) - Center, b = transform.InverseTransformPoint(to) - Center;
			float tMin = 0, tMax = 1;
			bool inside = true;
			for (int axis = 0; axis < 3; axis++)
			{
				float half = Size[axis] / 2, d = b[axis] - a[axis];
				if (Math.Abs(a[axis]) > half) inside = false;
				if (Math.Abs(d) < 1e-9f) { if (Math.Abs(a[axis]) > half) return null; continue; }
				float t1 = (-half - a[axis]) / d, t2 = (half - a[axis]) / d;
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
				if (tMin > tMax) return null;
			}
			return inside ? (float?)null : tMin * length;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 Center => center;
		internal override Vector3 Size => size;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider2D, Collider2D)> overlaps2D = new HashSet<(Collider2D, Collider2D)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 end = origin + direction.normalized * maxDistance;
			foreach (Collider c in Engine.All<Collider>())
			{
				if (!c.Usable || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float? d = c.Enter(origin, end, maxDistance);
				if (d.HasValue && (hitInfo.collider == null || d.Value < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, distance = d.Value, point = origin + direction.normalized * d.Value };
			}
			return hitInfo.collider != null;
		}

		internal static void Clear()
		{
			overlaps.Clear();
			overlaps2D.Clear();
		}

		/// <summary>Sends the messages of pairs that began to overlap this frame, then moves 2D bodies.</summary>
		internal static void Step()
		{
			Collider[] colliders = Engine.All<Collider>().Where(c => c.Usable).ToArray();
			Bounds[] bounds = colliders.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			var began = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					// Unity sends trigger messages only when one of the pair also has a Rigidbody.
					// This stub needs just one trigger collider.
					if (!colliders[i].isTrigger && !colliders[j].isTrigger) continue;
					if (!bounds[i].Intersects(bounds[j])) continue;
					var pair = colliders[i].id < colliders[j].id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]);
					now.Add(pair);
					if (!overlaps.Contains(pair)) began.Add(pair);
				}
			overlaps = now;
			foreach ((Collider a, Collider b) in began)
			{
				SendTrigger(a, b);
				SendTrigger(b, a);
			}

			Collider2D[] colliders2D = Engine.All<Collider2D>().Where(c => c.Usable).ToArray();
			var now2D = new HashSet<(Collider2D, Collider2D)>();
			var began2D = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders2D.Length; i++)
				for (int j = i + 1; j < colliders2D.Length; j++)
				{
					// Every overlapping 2D pair gets OnCollisionEnter2D here, triggers included
					// and with no Rigidbody2D needed, and the boxes are never pushed apart. Unity
					// sends OnTriggerEnter2D for triggers and resolves solid contacts.
					if (!colliders2D[i].bounds.Intersects(colliders2D[j].bounds)) continue;
					var pair = colliders2D[i].id < colliders2D[j].id ? (colliders2D[i], colliders2D[j]) : (colliders2D[j], colliders2D[i]);
					now2D.Add(pair);
					if (!overlaps2D.Contains(pair)) began2D.Add(pair);
				}
			overlaps2D = now2D;
			foreach ((Collider2D a, Collider2D b) in began2D)
			{
				Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
				Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
			}

			// Bodies move only by their velocity. Unlike Unity, no gravity or drag acts on a
			// Rigidbody2D, and a 3D Rigidbody never moves.
			foreach (Rigidbody2D body in Engine.All<Rigidbody2D>())
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
		}

		/// <summary>To the collider's object and, as in Unity, to the object of the Rigidbody it is attached to.</summary>
		static void SendTrigger(Collider c, Collider other)
		{
			Send(c.gameObject, "OnTriggerEnter", other);
			for (Transform t = c.transform.parent; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null) { Send(t.gameObject, "OnTriggerEnter", other); break; }
		}

		static void Send(GameObject go, string message, object other)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, message, other);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Vector2 Size => Vector2.zero;
		internal bool Usable => enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.IsAsset;

		public Bounds bounds => Box.bounds;

		/// <summary>The same box as a 3D collider one unit deep, so both share the geometry.</summary>
		internal BoxCollider Box => new BoxCollider { m_gameObject = gameObject, center = offset, size = new Vector3(Size.x, Size.y, 1) };
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override Vector2 Size => size;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform => collider == null ? null : collider.transform;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = default;
			Vector3 from = new Vector3(origin.x, origin.y, 0), to = from + (Vector3)(direction.normalized * distance);
			foreach (Collider2D c in Engine.All<Collider2D>())
			{
				if (!c.Usable || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// A ray starting inside a box gives no hit in this stub. Unity's Physics2D by
				// default reports that collider at distance zero.
				float? d = c.Box.Enter(new Vector3(from.x, from.y, c.transform.position.z), new Vector3(to.x, to.y, c.transform.position.z), distance);
				if (d.HasValue && (hit.collider == null || d.Value < hit.distance))
					hit = new RaycastHit2D { collider = c, distance = d.Value, point = origin + direction.normalized * d.Value };
			}
			return hit;
		}
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
			velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.deltaTime / mass;
	}

	public class Collision2D
	{
		internal Collision2D(Collider2D other) { collider = other; }

		public Collider2D collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody2D rigidbody => collider.GetComponent<Rigidbody2D>();
	}
}
