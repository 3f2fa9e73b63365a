// Stand-in for Unity's physics, only what the scripts lean on: box bounds, gravity with resting on
// non-trigger boxes, Rigidbody.SweepTest and trigger enter/exit messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>The Rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		internal bool Active { get { return enabledFlag && go.live && !destroyed; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>World axis-aligned box around the eight transformed corners.</summary>
		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(corner, size)));
				}
				return b;
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;

		IEnumerable<Collider> Solids { get { return GetComponentsInChildren<Collider>().Where(c => c.Active && !c.isTrigger && c.attachedRigidbody == this); } }

		/// <summary>The nearest non-trigger collider the body's boxes would hit moving distance along direction.</summary>
		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 move = direction.normalized * distance;
			foreach (Collider own in Solids)
			{
				Bounds from = own.bounds;
				foreach (Collider other in Physics.Solids().Where(c => c.attachedRigidbody != this))
				{
					Bounds b = other.bounds;
					if (Physics.Overlap(from, b)) continue;
					Bounds to = from;
					to.center += move;
					to.Encapsulate(from.min);
					to.Encapsulate(from.max);
					if (!Physics.Overlap(to, b)) continue;
					float d = Physics.Gap(from, b, direction.normalized);
					if (d < hitInfo.distance) hitInfo = new RaycastHit { collider = other, distance = d };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Falls under gravity and comes to rest on top of a non-trigger collider it lands on.</summary>
		internal void Step(float dt)
		{
			if (isKinematic || !useGravity) return;
			velocity += Physics.gravity * dt;
			Bounds[] before = Solids.Select(c => c.bounds).ToArray();
			transform.position += velocity * dt;
			if (velocity.y >= 0) return;
			Collider[] own = Solids.ToArray();
			float lift = 0;
			foreach (Collider other in Physics.Solids().Where(c => c.attachedRigidbody != this))
			{
				Bounds b = other.bounds;
				for (int i = 0; i < own.Length && i < before.Length; i++)
				{
					Bounds now = own[i].bounds;
					if (before[i].min.y >= b.max.y - 1e-3f && now.min.y < b.max.y && Physics.Overlap(now, b, true))
						lift = Math.Max(lift, b.max.y - now.min.y);
				}
			}
			if (lift == 0) return;
			transform.position += new Vector3(0, lift, 0);
			velocity.y = 0;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static IEnumerable<Collider> Solids() { return All().Where(c => !c.isTrigger); }

		static Collider[] All() { return EngineHost.objects.Where(g => g.live).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Active).ToArray(); }

		/// <summary>Strict overlap (touching faces do not count); flat only compares x and z.</summary>
		internal static bool Overlap(Bounds a, Bounds b, bool flat = false)
		{
			return a.min.x < b.max.x && a.max.x > b.min.x && a.min.z < b.max.z && a.max.z > b.min.z
				&& (flat || (a.min.y < b.max.y && a.max.y > b.min.y));
		}

		/// <summary>Overlapping or touching, within a small tolerance so a resting body keeps touching.</summary>
		static bool Touch(Bounds a, Bounds b)
		{
			for (int i = 0; i < 3; i++)
				if (a.min[i] > b.max[i] + 1e-3f || a.max[i] < b.min[i] - 1e-3f) return false;
			return true;
		}

		internal static float Gap(Bounds from, Bounds to, Vector3 dir)
		{
			float gap = 0;
			for (int i = 0; i < 3; i++)
			{
				if (dir[i] > 0) gap = Math.Max(gap, (to.min[i] - from.max[i]) / dir[i]);
				if (dir[i] < 0) gap = Math.Max(gap, (to.max[i] - from.min[i]) / dir[i]);
			}
			return gap;
		}

		/// <summary>Moves bodies, then sends OnTriggerEnter/OnTriggerExit for pairs that began or stopped touching.</summary>
		internal static void Step()
		{
			foreach (Rigidbody r in EngineHost.objects.Where(g => g.live).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
				r.Step(Time.deltaTime);
			Collider[] all = All();
			// Each collider's box and body once a step, not once a pair.
			Bounds[] box = all.Select(c => c.bounds).ToArray();
			Rigidbody[] body = all.Select(c => c.attachedRigidbody).ToArray();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				if (body[i] != null)
					for (int j = 0; j < all.Length; j++)
						if (i != j && (all[i].isTrigger || all[j].isTrigger) && body[i] != body[j]
							&& !now.Contains(Tuple.Create(all[j], all[i])) && Touch(box[i], box[j]))
							now.Add(Tuple.Create(all[i], all[j]));
			foreach (var p in now.Where(p => !touching.Contains(p)).ToArray()) Tell(p, "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p) && p.Item1.Active && p.Item2.Active).ToArray()) Tell(p, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Tell(Tuple<Collider, Collider> p, string message)
		{
			Send(p.Item1, p.Item2, message);
			Send(p.Item2, p.Item1, message);
		}

		/// <summary>To the scripts of the collider's object and, if elsewhere, of its Rigidbody's object.</summary>
		static void Send(Collider self, Collider other, string message)
		{
			var targets = new List<GameObject> { self.gameObject };
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) targets.Add(r.gameObject);
			foreach (GameObject g in targets)
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
					if (!m.destroyed && g.live) EngineHost.Call(m, message, other);
		}
	}
}
