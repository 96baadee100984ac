// Stand-in for Unity's physics, just what the game's scripts rely on: box colliders with bounds,
// raycasts and linecasts against enabled colliders by layer, rigidbodies moved by velocity and
// forces (no gravity), and trigger/collision messages sent when the bounds of two colliders, one of
// them on a rigidbody, overlap. The one collision response: two non-trigger colliders of two
// different rigidbodies that overlap are pushed apart, half each, along the horizontal axis of
// least penetration, in up to ten passes until none overlap, before the messages go out, so that
// rigidbodies are never left inside each other. Bounds that only touch don't overlap: were they
// to, two bodies just pushed apart would go on sending OnCollisionStay.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		/// <summary>The rigidbody on this object or the nearest ancestor.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.rigidbody;
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	/// <summary>An axis-aligned box: the corners of center/size, transformed, bound the box.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 w = transform.TransformPoint(corner);
					min = Vector3.Min(min, w);
					max = Vector3.Max(max, w);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public RigidbodyConstraints constraints;
		internal Vector3 mForce;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set
			{
				if (value) constraints |= RigidbodyConstraints.FreezeRotation;
				else constraints &= ~RigidbodyConstraints.FreezeRotation;
			}
		}
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: mForce += force / mass; break;
				case ForceMode.Acceleration: mForce += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		internal void Step(float dt)
		{
			velocity += mForce * dt;
			mForce = Vector3.zero;
			velocity *= Math.Max(0, 1 - drag * dt);
			angularVelocity *= Math.Max(0, 1 - angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			transform.position += velocity * dt;
			if (!freezeRotation && angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Vector3 normal;
		/// <summary>The rigidbody's transform when the collider has one, else the collider's.</summary>
		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				Rigidbody r = collider.attachedRigidbody;
				return r != null ? r.transform : collider.transform;
			}
		}
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Transform transform { get { Rigidbody r = rigidbody; return r != null ? r.transform : collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class LayerMask
	{
		static readonly string[] sNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "Terrain", "GUI" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(sNames, layerName); }
	}

	public static class Physics
	{
		public const int kDefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<long> sContacts = new HashSet<long>();

		internal static void Reset() { sContacts.Clear(); }

		static List<Collider> Colliders()
		{
			return Engine.Live<Collider>().FindAll(c => c.enabled);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, kDefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, kDefaultRaycastLayers);
		}
		/// <summary>The nearest hit; a collider the ray starts inside is not hit, as in Unity.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Ray ray = new Ray(origin, direction);
			float best = distance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float d = b.IntersectRayDistance(ray);
				if (d < 0 || d > best) continue;
				best = d;
				found = true;
				hitInfo.collider = c;
				hitInfo.distance = d;
				hitInfo.point = ray.GetPoint(d);
				hitInfo.normal = -ray.direction;
			}
			return found;
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude, kDefaultRaycastLayers);
		}

		/// <summary>Moves the rigidbodies one fixed step, then sends Enter/Stay/Exit messages for
		/// the pairs of overlapping colliders that involve a rigidbody.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Engine.Live<Rigidbody>()) r.Step(dt);
			List<Collider> all = Colliders();
			int n = all.Count;
			Bounds[] bounds = new Bounds[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++) { bounds[i] = all[i].bounds; bodies[i] = all[i].attachedRigidbody; }
			Separate(all, bounds, bodies);
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> pairs = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					if ((ReferenceEquals(bodies[i], null) && ReferenceEquals(bodies[j], null)) || ReferenceEquals(bodies[i], bodies[j])) continue;
					if (!Overlap(bounds[i], bounds[j])) continue;
					now.Add(((long)all[i].mId << 32) | (uint)all[j].mId);
					pairs.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
				}
			foreach (KeyValuePair<Collider, Collider> p in pairs)
			{
				long key = ((long)p.Key.mId << 32) | (uint)p.Value.mId;
				bool enter = !sContacts.Contains(key);
				if (p.Key.isTrigger || p.Value.isTrigger)
				{
					string message = enter ? "OnTriggerEnter" : "OnTriggerStay";
					Deliver(p.Key, message, p.Value);
					Deliver(p.Value, message, p.Key);
				}
				else
				{
					string message = enter ? "OnCollisionEnter" : "OnCollisionStay";
					Deliver(p.Key, message, Hit(p.Value, p.Key));
					Deliver(p.Value, message, Hit(p.Key, p.Value));
				}
			}
			sContacts.Clear();
			sContacts.UnionWith(now);
		}
		/// <summary>How far two bounds reach into each other on each axis.</summary>
		static Vector3 Depth(Bounds a, Bounds b)
		{
			Vector3 d = a.center - b.center;
			return a.extents + b.extents - new Vector3(Math.Abs(d.x), Math.Abs(d.y), Math.Abs(d.z));
		}
		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 d = Depth(a, b);
			return d.x > kSlop && d.y > kSlop && d.z > kSlop;
		}
		const float kSlop = 1e-4f;

		/// <summary>Pushes each overlapping pair of the non-trigger colliders (of different
		/// rigidbodies) apart along x or z, whichever they go less deep into each other on, by half
		/// the depth each, and moves the bounds with them; a push can make a new overlap with a
		/// third, so passes go on while any pair was pushed.</summary>
		static void Separate(List<Collider> all, Bounds[] bounds, Rigidbody[] bodies)
		{
			int n = all.Count;
			bool[] solid = new bool[n];
			for (int i = 0; i < n; i++) solid[i] = !all[i].isTrigger && !ReferenceEquals(bodies[i], null);
			bool pushed = true;
			for (int pass = 0; pass < 10 && pushed; pass++)
			{
				pushed = false;
				for (int i = 0; i < n; i++)
					for (int j = i + 1; j < n; j++)
					{
						if (!solid[i] || !solid[j] || ReferenceEquals(bodies[i], bodies[j]) || !Overlap(bounds[i], bounds[j])) continue;
						Vector3 depth = Depth(bounds[i], bounds[j]), from = bounds[j].center - bounds[i].center;
						Vector3 push = depth.x <= depth.z ? new Vector3(from.x < 0 ? -depth.x : depth.x, 0, 0) : new Vector3(0, 0, from.z < 0 ? -depth.z : depth.z);
						Move(bodies[i], push * -0.5f, bodies, bounds);
						Move(bodies[j], push * 0.5f, bodies, bounds);
						pushed = true;
					}
			}
		}
		/// <summary>Moves the body, and the bounds of each of its colliders with it.</summary>
		static void Move(Rigidbody body, Vector3 by, Rigidbody[] bodies, Bounds[] bounds)
		{
			body.transform.position += by;
			for (int k = 0; k < bodies.Length; k++)
				if (ReferenceEquals(bodies[k], body)) bounds[k].center += by;
		}
		static Collision Hit(Collider other, Collider self)
		{
			return new Collision { collider = other };
		}
		/// <summary>To the collider's object, and to its rigidbody's object when that is another.</summary>
		static void Deliver(Collider self, string message, object arg)
		{
			if (self.mDestroyed || !self.gameObject.IsLive) return;
			Engine.Send(self.gameObject, message, arg);
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) Engine.Send(r.gameObject, message, arg);
		}
	}
}
