// Part of the Unity engine stand-in: NavMeshAgent (moves in straight lines along the corners NavMesh plans, at speed, in EngineUpdate), OffMeshLink and OffMeshLinkData.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// The agent keeps its own position. With updatePosition false the transform is left to the scripts and the
	// agent's position keeps pace with it: it goes on along the path no farther than its radius ahead of where
	// the transform has come. At an off-mesh link the agent waits (isOnOffMeshLink) until CompleteOffMeshLink.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float angularSpeed = 120f;
		public float stoppingDistance;
		public float radius = 0.5f;
		public float height = 2f;
		public int walkableMask = -1;
		public bool updatePosition = true;
		public bool updateRotation = true;

		Vector3 position;
		Vector3 target;
		bool placed, onLink;
		int lastFrame;
		Vector3[] corners = new Vector3[0];
		OffMeshLink[] cornerLinks = new OffMeshLink[0];
		int next;
		NavMeshPathStatus status = NavMeshPathStatus.PathComplete;

		float ScaleXZ { get { Vector3 s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Abs(s.z)); } }
		float Reach { get { return Math.Max(radius * ScaleXZ, height * Math.Abs(transform.lossyScale.y)); } }

		// Puts the agent at its transform when it is first used or comes back after being disabled or inactive.
		void Sync()
		{
			if (!isActiveAndEnabled) return;
			int frame = Time.frameCount;
			if (!placed || frame - lastFrame > 1 || frame < lastFrame)
			{
				placed = true;
				position = target = transform.position;
				ClearPath();
			}
			lastFrame = frame;
			if (updatePosition) position = transform.position;
		}

		void ClearPath()
		{
			corners = new Vector3[0];
			cornerLinks = new OffMeshLink[0];
			next = 0;
			onLink = false;
		}

		public Vector3 destination { get { return target; } set { SetDestination(value); } }

		public bool SetDestination(Vector3 target)
		{
			Sync();
			if (!isActiveAndEnabled)
			{
				Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
				return false;
			}
			List<Vector3> points = new List<Vector3>();
			List<OffMeshLink> links = new List<OffMeshLink>();
			status = NavMesh.Plan(position, target, walkableMask, Reach, points, links);
			ClearPath();
			if (status == NavMeshPathStatus.PathInvalid) return false;
			corners = points.ToArray();
			cornerLinks = links.ToArray();
			next = 1;
			this.target = corners[corners.Length - 1];
			return true;
		}

		public void ResetPath()
		{
			Sync();
			ClearPath();
			status = NavMeshPathStatus.PathComplete;
		}

		public bool Warp(Vector3 newPosition)
		{
			Sync();
			if (!isActiveAndEnabled || !NavMesh.NearMesh(newPosition, -1, Reach)) return false;
			position = target = newPosition;
			ClearPath();
			transform.position = newPosition;
			return true;
		}

		public bool hasPath { get { return corners.Length > 0; } }
		/// <summary>
		/// pathPending is always false here because Plan runs at once inside SetDestination,
		/// whereas Unity builds paths over later frames and reports true until the path is ready.
		/// </summary>
		public bool pathPending { get { return false; } }
		public NavMeshPathStatus pathStatus { get { return status; } }
		public NavMeshPath path { get { return new NavMeshPath { points = (Vector3[])corners.Clone(), pathStatus = status }; } }

		public Vector3 steeringTarget { get { return next < corners.Length ? corners[next] : corners.Length > 0 ? corners[corners.Length - 1] : position; } }

		public float remainingDistance
		{
			get
			{
				float sum = 0f;
				Vector3 from = position;
				for (int i = next; i < corners.Length; i++) { sum += Vector3.Distance(from, corners[i]); from = corners[i]; }
				return sum;
			}
		}

		public bool isOnOffMeshLink { get { return onLink; } }

		public OffMeshLinkData currentOffMeshLinkData
		{
			get { return onLink ? new OffMeshLinkData(corners[next - 1], corners[next], cornerLinks[next]) : new OffMeshLinkData(); }
		}

		public void CompleteOffMeshLink()
		{
			if (!onLink) return;
			position = corners[next];
			next++;
			onLink = false;
			if (updatePosition) transform.position = position;
		}

		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			base.CopyTo(copy, remap);
			NavMeshAgent agent = (NavMeshAgent)copy;
			agent.placed = false;
			agent.ClearPath();
		}

		internal override void EngineUpdate(float deltaTime)
		{
			Sync();
			if (onLink || next >= corners.Length) return;
			Vector3 start = position;
			// Each step moves at full speed from the first frame; a Unity agent speeds up and
			// slows down by its acceleration setting and also steers around other agents.
			float step = speed * deltaTime;
			while (step > 1e-7f && next < corners.Length && !onLink)
			{
				// The agent always halts at a link until CompleteOffMeshLink is called; a Unity
				// agent with autoTraverseOffMeshLink left at its default true crosses links by
				// itself.
				if (cornerLinks[next] != null) { onLink = true; break; }
				Vector3 to = corners[next];
				float d = Vector3.Distance(position, to);
				float allowed = Math.Min(step, remainingDistance - stoppingDistance);
				if (!updatePosition && d > 1e-6f) allowed = Math.Min(allowed, Vector3.Dot(transform.position - position, (to - position) / d) + radius * ScaleXZ);
				if (allowed <= 0f) break;
				if (allowed >= d) { position = to; step -= d; next++; }
				else { position += (to - position) / d * allowed; step = 0f; }
			}
			if (!onLink && next < corners.Length && cornerLinks[next] != null && (position - corners[next - 1]).sqrMagnitude < 1e-10f) onLink = true;
			Vector3 moved = position - start;
			moved.y = 0f;
			if (updateRotation && moved.sqrMagnitude > 1e-12f)
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(moved), angularSpeed * deltaTime);
			if (updatePosition) transform.position = position;
		}
	}

	public class OffMeshLink : Component
	{
		public Transform startTransform;
		public Transform endTransform;
		public bool biDirectional = true;
		public bool activated = true;
	}

	public struct OffMeshLinkData
	{
		readonly Vector3 start, end;
		readonly OffMeshLink link;

		internal OffMeshLinkData(Vector3 start, Vector3 end, OffMeshLink link) { this.start = start; this.end = end; this.link = link; }

		public bool valid { get { return link != null; } }
		public bool activated { get { return link != null && link.activated; } }
		public Vector3 startPos { get { return start; } }
		public Vector3 endPos { get { return end; } }
		public OffMeshLink offMeshLink { get { return link; } }
	}
}
