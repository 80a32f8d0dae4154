// Part of the Unity engine stand-in: Rigidbody (velocity and gravity integrated by Physics.FixedStep), Collision and ContactPoint.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		Vector3 vel = Vector3.zero;
		internal Vector3 force = Vector3.zero;
		internal bool sleeping;

		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public float drag;
		/// <summary>
		/// No rotation is simulated here, so freezeRotation and the FreezeRotation flags have no
		/// effect.
		/// </summary>
		public bool freezeRotation;
		public RigidbodyConstraints constraints = RigidbodyConstraints.None;

		public Vector3 velocity { get { return vel; } set { vel = value; sleeping = false; } }

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>
		/// The move is immediate here; Unity applies MovePosition during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			sleeping = false;
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: this.force += force / m; break;
				case ForceMode.Acceleration: this.force += force; break;
				case ForceMode.Impulse: vel += force / m; break;
				default: vel += force; break;
			}
		}

		public void Sleep() { vel = Vector3.zero; force = Vector3.zero; sleeping = true; }

		internal void Integrate(float dt)
		{
			Vector3 acc = force + (useGravity ? Physics.gravity : Vector3.zero);
			force = Vector3.zero;
			vel = (vel + acc * dt) * Math.Max(0f, 1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) vel.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) vel.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) vel.z = 0f;
			if (vel != Vector3.zero) transform.position += vel * dt;
		}

		internal void SetVelocityQuiet(Vector3 v) { vel = v; }
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Collision
	{
		internal Collider other;
		internal Vector3 relative;
		internal ContactPoint[] points;

		public Collider collider { get { return other; } }
		public GameObject gameObject { get { return other != null ? other.gameObject : null; } }
		public Transform transform { get { return other != null ? other.transform : null; } }
		public Rigidbody rigidbody { get { return other != null ? other.attachedRigidbody : null; } }
		public ContactPoint[] contacts { get { return points; } }
	}

	public struct ContactPoint
	{
		internal Vector3 p, n;
		internal Collider self, other;

		public Vector3 point { get { return p; } }
		public Vector3 normal { get { return n; } }
	}
}
