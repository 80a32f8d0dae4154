// Part of the Unity engine stand-in: NavMesh (walkable areas that the scene declares, SamplePosition, layer names, straight-line paths over touching areas and off-mesh links), NavMeshHit, NavMeshPath, NavMeshPathStatus.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// The walkable surface is a list of boxes, each on a navigation layer (0..31), declared by the host:
	//   NavMesh.AddArea(new Bounds(center, size), layer); a box with size.y 0 is a flat floor.
	//   NavMesh.SetLayerName(layer, "Layer2") names a layer for GetNavMeshLayerFromName.
	// Two areas whose boxes touch or overlap are connected; OffMeshLink components join the areas under their
	// start and end transforms. Physics.Reset (from EngineHost.Reset) clears everything.
	public static class NavMesh
	{
		struct Area
		{
			public Bounds box;
			public int layer;
		}

		static readonly List<Area> areas = new List<Area>();
		static readonly Dictionary<string, int> layerNames = new Dictionary<string, int>();

		static NavMesh() { Reset(); }

		/// <summary>Host: declares a walkable box on a navigation layer (0..31).</summary>
		public static void AddArea(Bounds area, int layer) { areas.Add(new Area { box = area, layer = layer }); }

		/// <summary>Host: removes every walkable area.</summary>

		/// <summary>Host: gives a navigation layer a name (Unity's built-in: Default 0, Not Walkable 1, Jump 2).</summary>
		public static void SetLayerName(int layer, string name) { layerNames[name] = layer; }

		internal static void Reset()
		{
			areas.Clear();
			layerNames.Clear();
			layerNames["Default"] = 0;
			layerNames["Not Walkable"] = 1;
			layerNames["Jump"] = 2;
		}

		public static int GetNavMeshLayerFromName(string layerName)
		{
			int layer;
			return layerName != null && layerNames.TryGetValue(layerName, out layer) ? layer : -1;
		}

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int allowedMask)
		{
			hit = new NavMeshHit { position = Vector3.one * float.PositiveInfinity, distance = float.PositiveInfinity };
			int best = -1;
			Vector3 point = Vector3.zero;
			float bestDistance = float.PositiveInfinity;
			for (int i = 0; i < areas.Count; i++)
			{
				if (!Allowed(i, allowedMask)) continue;
				Vector3 p = Closest(i, sourcePosition);
				float d = Vector3.Distance(p, sourcePosition);
				if (d < bestDistance) { bestDistance = d; best = i; point = p; }
			}
			if (best < 0 || bestDistance > maxDistance) return false;
			hit = new NavMeshHit { position = point, normal = Vector3.up, distance = bestDistance, mask = 1 << areas[best].layer, hit = true };
			return true;
		}

		static bool Allowed(int area, int mask) { return (mask & (1 << areas[area].layer)) != 0; }

		static Vector3 Closest(int area, Vector3 p)
		{
			Vector3 min = areas[area].box.min, max = areas[area].box.max;
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		// The allowed areas nearest to a point (all those as near as the nearest), if that is within reach.
		static List<int> NearestAreas(Vector3 p, List<int> allowed, float reach)
		{
			float best = allowed.Count == 0 ? float.PositiveInfinity : allowed.Min(i => Vector3.Distance(Closest(i, p), p));
			if (best > reach) return new List<int>();
			return allowed.Where(i => Vector3.Distance(Closest(i, p), p) <= best + 1e-4f).ToList();
		}

		internal static bool NearMesh(Vector3 p, int mask, float reach)
		{
			return NearestAreas(p, Enumerable.Range(0, areas.Count).Where(i => Allowed(i, mask)).ToList(), reach).Count > 0;
		}

		// Plans a path from start to target over the areas in the mask: corners are the start, the two ends of
		// each off-mesh link crossed (links[i] is the link that ends at corners[i], else null) and the end, which
		// is the target put on the nearest area, or the nearest reachable point when the target cannot be reached
		// (PathPartial). PathInvalid when the start is not within reach of an allowed area.
		internal static NavMeshPathStatus Plan(Vector3 start, Vector3 target, int mask, float reach, List<Vector3> corners, List<OffMeshLink> links)
		{
			corners.Clear();
			links.Clear();
			List<int> allowed = Enumerable.Range(0, areas.Count).Where(i => Allowed(i, mask)).ToList();
			List<int> starts = NearestAreas(start, allowed, reach);
			if (starts.Count == 0) return NavMeshPathStatus.PathInvalid;
			List<int> goals = NearestAreas(target, allowed, float.PositiveInfinity);

			// Edges: touching areas cost nothing, an off-mesh link costs one.
			List<OffMeshLink> meshLinks = EngineHost.ActiveComponents<OffMeshLink>()
				.Where(l => l.activated && l.startTransform != null && l.endTransform != null).ToList();
			Dictionary<int, int> cost = new Dictionary<int, int>();
			Dictionary<int, KeyValuePair<int, OffMeshLink>> previous = new Dictionary<int, KeyValuePair<int, OffMeshLink>>();
			Dictionary<int, bool> reversed = new Dictionary<int, bool>();
			foreach (int s in starts) cost[s] = 0;
			bool changed = true;
			while (changed)
			{
				changed = false;
				foreach (int u in cost.Keys.ToList())
				{
					foreach (int v in allowed)
						if (v != u && areas[u].box.Intersects(areas[v].box) && Relax(cost, previous, reversed, u, v, cost[u], null, false)) changed = true;
					foreach (OffMeshLink link in meshLinks)
						for (int dir = 0; dir < (link.biDirectional ? 2 : 1); dir++)
						{
							Vector3 from = dir == 0 ? link.startTransform.position : link.endTransform.position;
							Vector3 to = dir == 0 ? link.endTransform.position : link.startTransform.position;
							if (Vector3.Distance(Closest(u, from), from) > reach) continue;
							foreach (int v in NearestAreas(to, allowed, reach))
								if (Relax(cost, previous, reversed, u, v, cost[u] + 1, link, dir == 1)) changed = true;
						}
				}
			}

			int endArea = goals.Where(cost.ContainsKey).OrderBy(g => cost[g]).DefaultIfEmpty(-1).First();
			NavMeshPathStatus status = NavMeshPathStatus.PathComplete;
			if (endArea < 0)
			{
				status = NavMeshPathStatus.PathPartial;
				endArea = cost.Keys.OrderBy(i => Vector3.Distance(Closest(i, target), target)).First();
			}
			List<KeyValuePair<Vector3, OffMeshLink>> tail = new List<KeyValuePair<Vector3, OffMeshLink>>();
			tail.Add(new KeyValuePair<Vector3, OffMeshLink>(Closest(endArea, target), null));
			for (int a = endArea; previous.ContainsKey(a); a = previous[a].Key)
			{
				OffMeshLink link = previous[a].Value;
				if (link == null) continue;
				bool back = reversed[a];
				tail.Add(new KeyValuePair<Vector3, OffMeshLink>(back ? link.startTransform.position : link.endTransform.position, link));
				tail.Add(new KeyValuePair<Vector3, OffMeshLink>(back ? link.endTransform.position : link.startTransform.position, null));
			}
			corners.Add(Closest(starts[0], start));
			links.Add(null);
			for (int i = tail.Count - 1; i >= 0; i--) { corners.Add(tail[i].Key); links.Add(tail[i].Value); }
			return status;
		}

		static bool Relax(Dictionary<int, int> cost, Dictionary<int, KeyValuePair<int, OffMeshLink>> previous, Dictionary<int, bool> reversed, int from, int to, int c, OffMeshLink link, bool back)
		{
			int old;
			if (cost.TryGetValue(to, out old) && old <= c) return false;
			cost[to] = c;
			previous[to] = new KeyValuePair<int, OffMeshLink>(from, link);
			reversed[to] = back;
			return true;
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public int mask { get; internal set; }
		public bool hit { get; internal set; }
	}

	public sealed class NavMeshPath
	{
		internal Vector3[] points = new Vector3[0];
		internal NavMeshPathStatus pathStatus = NavMeshPathStatus.PathInvalid;

		public Vector3[] corners { get { return (Vector3[])points.Clone(); } }
		public NavMeshPathStatus status { get { return pathStatus; } }
	}

	public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }
}
