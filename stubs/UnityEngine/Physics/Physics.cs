// Part of the Unity engine stand-in: Physics (raycasts against the colliders' shapes, trigger and collision messages, rigidbody stepping) and RaycastHit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> triggerPairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		static HashSet<long> contactPairs = new HashSet<long>();

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, distance, layerMask).Count > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = Cast(origin, direction, distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		/// <summary>
		/// Results come nearest first here, because Cast sorts them; Unity gives RaycastAll hits in
		/// no set order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, distance, layerMask).ToArray();
		}

		// Every enabled collider on an active object in the mask that the ray meets within the distance, nearest first.
		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (direction.sqrMagnitude < 1e-20f) return hits;
			Vector3 dir = direction.normalized;
			foreach (Collider c in EngineHost.ActiveComponents<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				Vector3 normal, bary;
				int triangle;
				if (c.Intersect(origin, dir, out t, out normal, out triangle, out bary) && t <= distance)
					hits.Add(new RaycastHit(c, origin + dir * t, normal, t, triangle, bary));
			}
			return hits.OrderBy(h => h.distance).ToList();
		}

		static List<Collider> LiveColliders() { return EngineHost.ActiveComponents<Collider>().Where(c => c.enabled).ToList(); }

		static long PairKey(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		// Sends a message to the collider's object and to its rigidbody's object if that is another one.
		static void Send(Collider to, string message, object arg)
		{
			if (to.destroyed) return;
			GameObject go = to.gameObject;
			Rigidbody rb = to.attachedRigidbody;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (rb != null && rb.gameObject != go && !rb.gameObject.destroyed) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// Once per frame: OnTriggerEnter/Stay/Exit for pairs of colliders whose world bounds overlap, where one is
		// a trigger and one has a Rigidbody. A pair with a destroyed or disabled side is dropped without a message.
		internal static void TriggerStep()
		{
			List<Collider> live = LiveColliders();
			int n = live.Count;
			Bounds[] bounds = new Bounds[n];
			Rigidbody[] bodies = new Rigidbody[n];
			// Overlap is judged on axis-aligned world bounds, so a rotated box or a sphere can
			// touch where its Unity shape would not.
			for (int i = 0; i < n; i++) { bounds[i] = live[i].WorldBounds(); bodies[i] = live[i].attachedRigidbody; }
			List<KeyValuePair<string, KeyValuePair<Collider, Collider>>> events = new List<KeyValuePair<string, KeyValuePair<Collider, Collider>>>();
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					Collider a = live[i], b = live[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (bodies[i] == null && bodies[j] == null || bodies[i] != null && bodies[i] == bodies[j]) continue;
					if (a.gameObject == b.gameObject || !bounds[i].Intersects(bounds[j])) continue;
					long key = PairKey(a, b);
					now.Add(key);
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					events.Add(new KeyValuePair<string, KeyValuePair<Collider, Collider>>(triggerPairs.ContainsKey(key) ? "OnTriggerStay" : "OnTriggerEnter", pair));
					triggerPairs[key] = pair;
				}
			foreach (long key in triggerPairs.Keys.Where(k => !now.Contains(k)).ToList())
			{
				KeyValuePair<Collider, Collider> pair = triggerPairs[key];
				triggerPairs.Remove(key);
				if (pair.Key.IsLive && pair.Value.IsLive) events.Add(new KeyValuePair<string, KeyValuePair<Collider, Collider>>("OnTriggerExit", pair));
			}
			foreach (var e in events)
			{
				Send(e.Value.Key, e.Key, e.Value.Value);
				Send(e.Value.Value, e.Key, e.Value.Key);
			}
		}

		// After each FixedUpdate round: moves the awake non-kinematic bodies (gravity, forces, drag), stops them at
		// the non-trigger colliders their bounds meet (pushed out along the shallowest axis) and sends
		// OnCollisionEnter to both sides when a contact begins.
		internal static void FixedStep(float dt)
		{
			List<Collider> solid = LiveColliders().Where(c => !c.isTrigger).ToList();
			Dictionary<Collider, Rigidbody> owners = solid.ToDictionary(c => c, c => c.attachedRigidbody);
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collision, Collider>> events = new List<KeyValuePair<Collision, Collider>>();
			foreach (Rigidbody rb in EngineHost.ActiveComponents<Rigidbody>())
			{
				// A body sleeps here only after Sleep() and wakes when velocity is set or a force
				// is added; Unity also puts resting bodies to sleep by itself.
				if (rb.isKinematic || rb.sleeping || rb.destroyed) continue;
				rb.Integrate(dt);
				foreach (Collider own in solid.Where(c => owners[c] == rb).ToList())
					foreach (Collider other in solid)
					{
						if (owners[other] == rb) continue;
						Bounds mine = own.WorldBounds(), theirs = other.WorldBounds();
						if (!mine.Intersects(theirs)) continue;
						Vector3 lo = Vector3.Max(mine.min, theirs.min), hi = Vector3.Min(mine.max, theirs.max), depth = hi - lo;
						int axis = depth.x <= depth.y && depth.x <= depth.z ? 0 : depth.y <= depth.z ? 1 : 2;
						float side = Collider.Axis(mine.center, axis) >= Collider.Axis(theirs.center, axis) ? 1f : -1f;
						Vector3 normal = Collider.Unit(axis) * side;
						// Only this body is pushed out, with no bounce, friction or spin; Unity's
						// solver moves both dynamic bodies and rotates them.
						rb.transform.position += normal * Collider.Axis(depth, axis);
						Vector3 v = rb.velocity;
						float into = Vector3.Dot(v, normal);
						if (into < 0f) rb.SetVelocityQuiet(v - normal * into);
						long key = PairKey(own, other);
						if (!now.Add(key) || contactPairs.Contains(key)) continue;
						Rigidbody otherBody = owners[other];
						Vector3 rel = v - (otherBody != null ? otherBody.velocity : Vector3.zero);
						Vector3 point = (lo + hi) * 0.5f;
						events.Add(new KeyValuePair<Collision, Collider>(MakeCollision(own, other, point, normal, rel), own));
						events.Add(new KeyValuePair<Collision, Collider>(MakeCollision(other, own, point, -normal, -rel), other));
					}
			}
			contactPairs = now;
			// Only OnCollisionEnter is sent; Unity also sends OnCollisionStay each step of a
			// contact and OnCollisionExit when it ends.
			foreach (var e in events) Send(e.Value, "OnCollisionEnter", e.Key);
		}

		static Collision MakeCollision(Collider self, Collider other, Vector3 point, Vector3 normal, Vector3 relative)
		{
			return new Collision { other = other, relative = relative, points = new[] { new ContactPoint { p = point, n = normal, self = self, other = other } } };
		}

		/// <summary>Host: forgets gravity changes, trigger and contact pairs and the declared navigation areas (call from EngineHost.Reset).</summary>
		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			triggerPairs.Clear();
			contactPairs.Clear();
			NavMesh.Reset();
		}
	}

	public struct RaycastHit
	{
		Collider hitCollider;
		Vector3 hitPoint, hitNormal, bary;
		float hitDistance;
		int triangle;

		internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance, int triangleIndex, Vector3 barycentric)
		{
			hitCollider = collider;
			hitPoint = point;
			hitNormal = normal;
			hitDistance = distance;
			triangle = triangleIndex;
			bary = barycentric;
		}

		public Vector3 point { get { return hitPoint; } }
		public Vector3 normal { get { return hitNormal; } }
		public float distance { get { return hitDistance; } }
		public Collider collider { get { return hitCollider; } }
		public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
		public Rigidbody rigidbody { get { return hitCollider != null ? hitCollider.attachedRigidbody : null; } }
		public int triangleIndex { get { return triangle; } }
		public Vector3 barycentricCoordinate { get { return bary; } }
	}
}
