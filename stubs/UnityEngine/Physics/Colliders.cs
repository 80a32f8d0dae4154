// Part of the Unity engine stand-in: Collider and its shapes (box, sphere, capsule, mesh), with world bounds and ray tests.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds { get { return WorldBounds(); } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float t;
			Vector3 normal;
			int triangle;
			Vector3 bary;
			if (!Intersect(ray.origin, ray.direction, out t, out normal, out triangle, out bary) || t > distance) return false;
			hitInfo = new RaycastHit(this, ray.origin + ray.direction * t, normal, t, triangle, bary);
			return true;
		}

		internal bool IsLive { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }

		// Ray test with a unit direction; t is the distance along it. Rays starting inside the shape miss, as in Unity.
		internal virtual bool Intersect(Vector3 origin, Vector3 dir, out float t, out Vector3 normal, out int triangle, out Vector3 bary)
		{
			t = 0f; normal = Vector3.zero; triangle = -1; bary = Vector3.zero;
			return false;
		}

		internal static Bounds TransformedBox(Transform tr, Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(tr.TransformPoint(center - e), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(tr.TransformPoint(center + new Vector3((i & 1) != 0 ? -e.x : e.x, (i & 2) != 0 ? -e.y : e.y, (i & 4) != 0 ? -e.z : e.z)));
			return b;
		}

		// The ray in the transform's local space; the ray parameter stays the world distance.
		internal static void ToLocal(Transform tr, Vector3 origin, Vector3 dir, out Vector3 localOrigin, out Vector3 localDir)
		{
			localOrigin = tr.InverseTransformPoint(origin);
			localDir = tr.InverseTransformPoint(origin + dir) - localOrigin;
		}

		// Slab test against an axis-aligned box; gives the entry distance and the face normal (local).
		internal static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, out Vector3 normal)
		{
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			normal = Vector3.zero;
			t = 0f;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = Axis(o, axis), da = Axis(d, axis), lo = Axis(min, axis), hi = Axis(max, axis);
				if (Math.Abs(da) < 1e-12f)
				{
					if (oa < lo || oa > hi) return false;
					continue;
				}
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
				float sign = -1f;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1f; }
				if (t1 > tMin)
				{
					tMin = t1;
					normal = Unit(axis) * sign;
				}
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return false;
			}
			if (tMin < 0f || float.IsInfinity(tMin)) return false;
			t = tMin;
			return true;
		}

		internal static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
		{
			Vector3 oc = o - c;
			float b = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - r * r, h = b * b - cc;
			t = h < 0f ? -1f : -b - (float)Math.Sqrt(h);
			return h >= 0f && cc > 0f && t >= 0f;
		}

		internal static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
		internal static Vector3 Unit(int axis) { return axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward; }
		internal static float MaxAbs(float a, float b) { return Math.Max(Math.Abs(a), Math.Abs(b)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds() { return TransformedBox(transform, center, size); }

		internal override bool Intersect(Vector3 origin, Vector3 dir, out float t, out Vector3 normal, out int triangle, out Vector3 bary)
		{
			triangle = -1; bary = Vector3.zero;
			Vector3 lo, ld, n;
			ToLocal(transform, origin, dir, out lo, out ld);
			bool hit = RayBox(lo, ld, center - size * 0.5f, center + size * 0.5f, out t, out n);
			normal = hit ? FaceNormal(transform, n, dir) : Vector3.zero;
			return hit;
		}

		internal static Vector3 FaceNormal(Transform tr, Vector3 localNormal, Vector3 dir)
		{
			Vector3 n = tr.TransformDirection(localNormal).normalized;
			return Vector3.Dot(n, dir) > 0f ? -n : n;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * MaxAbs(MaxAbs(s.x, s.y), s.z); } }

		internal override Bounds WorldBounds() { return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * WorldRadius)); }

		internal override bool Intersect(Vector3 origin, Vector3 dir, out float t, out Vector3 normal, out int triangle, out Vector3 bary)
		{
			triangle = -1; bary = Vector3.zero;
			Vector3 c = transform.TransformPoint(center);
			bool hit = RaySphere(origin, dir, c, WorldRadius, out t);
			normal = hit ? (origin + dir * t - c).normalized : Vector3.zero;
			return hit;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		void Segment(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = transform.lossyScale;
			int d = Mathf.Clamp(direction, 0, 2);
			Vector3 axis = Unit(d);
			r = radius * MaxAbs(Axis(s, (d + 1) % 3), Axis(s, (d + 2) % 3));
			float half = Math.Max(height * Math.Abs(Axis(s, d)) * 0.5f - r, 0f);
			Vector3 c = transform.TransformPoint(center);
			Vector3 w = transform.TransformDirection(axis).normalized * half;
			a = c - w;
			b = c + w;
		}

		internal override Bounds WorldBounds()
		{
			Vector3 a, b;
			float r;
			Segment(out a, out b, out r);
			Bounds box = new Bounds(a, Vector3.one * (2f * r));
			box.Encapsulate(new Bounds(b, Vector3.one * (2f * r)));
			return box;
		}

		internal override bool Intersect(Vector3 origin, Vector3 dir, out float t, out Vector3 normal, out int triangle, out Vector3 bary)
		{
			triangle = -1; bary = Vector3.zero; normal = Vector3.zero;
			Vector3 pa, pb;
			float r;
			Segment(out pa, out pb, out r);
			t = float.PositiveInfinity;
			Vector3 ba = pb - pa, oa = origin - pa;
			float baba = Vector3.Dot(ba, ba);
			if ((origin - ClosestOnSegment(origin, pa, pb)).sqrMagnitude <= r * r) return false;
			float bard = Vector3.Dot(ba, dir), baoa = Vector3.Dot(ba, oa), rdoa = Vector3.Dot(dir, oa), oaoa = Vector3.Dot(oa, oa);
			float qa = baba - bard * bard, qb = baba * rdoa - baoa * bard, qc = baba * oaoa - baoa * baoa - r * r * baba;
			float h = qb * qb - qa * qc;
			if (qa > 1e-9f && h >= 0f)
			{
				float tb = (-qb - (float)Math.Sqrt(h)) / qa, y = baoa + tb * bard;
				if (tb >= 0f && y > 0f && y < baba) t = tb;
			}
			float ts;
			if (RaySphere(origin, dir, pa, r, out ts) && ts < t) t = ts;
			if (RaySphere(origin, dir, pb, r, out ts) && ts < t) t = ts;
			if (float.IsInfinity(t)) return false;
			Vector3 p = origin + dir * t;
			normal = (p - ClosestOnSegment(p, pa, pb)).normalized;
			return true;
		}

		static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b)
		{
			Vector3 ab = b - a;
			float len = Vector3.Dot(ab, ab);
			return len < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
		}
	}

	// Hits the triangles of the MeshFilter's mesh (both faces) when it has some, else the mesh bounds,
	// else a unit box.
	public class MeshCollider : Collider
	{
		Mesh FilterMesh
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				return filter != null && filter.sharedMesh != null ? filter.sharedMesh : null;
			}
		}

		Bounds LocalBounds
		{
			get
			{
				Mesh mesh = FilterMesh;
				// With no mesh on the MeshFilter this falls back to a unit box that rays still
				// hit, whereas a Unity MeshCollider without a mesh collides with nothing.
				return mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
			}
		}

		internal override Bounds WorldBounds() { Bounds b = LocalBounds; return TransformedBox(transform, b.center, b.size); }

		internal override bool Intersect(Vector3 origin, Vector3 dir, out float t, out Vector3 normal, out int triangle, out Vector3 bary)
		{
			triangle = -1; bary = Vector3.zero; normal = Vector3.zero; t = 0f;
			Vector3 lo, ld, n;
			ToLocal(transform, origin, dir, out lo, out ld);
			Bounds box = LocalBounds;
			Mesh mesh = FilterMesh;
			int[] tris = mesh != null ? mesh.triangles : new int[0];
			if (tris.Length < 3)
			{
				if (!RayBox(lo, ld, box.min, box.max, out t, out n)) return false;
				normal = BoxCollider.FaceNormal(transform, n, dir);
				return true;
			}
			float boxT;
			if (!box.Contains(lo) && !RayBox(lo, ld, box.min - Vector3.one * 1e-4f, box.max + Vector3.one * 1e-4f, out boxT, out n)) return false;
			Vector3[] verts = mesh.vertices;
			float best = float.PositiveInfinity;
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 v0 = verts[tris[i]], e1 = verts[tris[i + 1]] - v0, e2 = verts[tris[i + 2]] - v0;
				Vector3 p = Vector3.Cross(ld, e2);
				float det = Vector3.Dot(e1, p);
				if (Math.Abs(det) < 1e-12f) continue;
				float inv = 1f / det;
				Vector3 s = lo - v0;
				float u = Vector3.Dot(s, p) * inv;
				if (u < 0f || u > 1f) continue;
				Vector3 q = Vector3.Cross(s, e1);
				float v = Vector3.Dot(ld, q) * inv;
				if (v < 0f || u + v > 1f) continue;
				float tt = Vector3.Dot(e2, q) * inv;
				if (tt < 0f || tt >= best) continue;
				best = tt;
				triangle = i / 3;
				bary = new Vector3(1f - u - v, u, v);
			}
			if (triangle < 0) return false;
			t = best;
			Vector3 w0 = transform.TransformPoint(verts[tris[triangle * 3]]);
			normal = Vector3.Cross(transform.TransformPoint(verts[tris[triangle * 3 + 1]]) - w0, transform.TransformPoint(verts[tris[triangle * 3 + 2]]) - w0).normalized;
			// Back faces count as hits here and the normal is flipped toward the ray; Unity's mesh
			// colliders ignore back faces unless Physics.queriesHitBackfaces is set.
			if (Vector3.Dot(normal, dir) > 0f) normal = -normal;
			return true;
		}
	}
}
