// Unity engine stand-in: Renderer and its kinds (MeshRenderer, SkinnedMeshRenderer, LineRenderer, ParticleRenderer) and MeshFilter; they keep values and draw nothing.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool isEnabled = true;
		Material[] shared = new Material[0];

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
		}

		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = value != null ? (Material[])value.Clone() : new Material[0]; } }

		// Unity gives each renderer its own copy of a material on first access of .material; with none set
		// the stand-in gives a default material so that scenes built in code can colour their renderers.
		public Material material
		{
			get
			{
				if (shared.Length == 0) shared = new[] { new Material(Shader.Find("Diffuse")) { instanceOwner = this } };
				return Instance(0);
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				Material[] result = new Material[shared.Length];
				for (int i = 0; i < shared.Length; i++) result[i] = Instance(i);
				return result;
			}
			set { sharedMaterials = value; }
		}

		Material Instance(int index)
		{
			Material m = shared[index];
			if (m != null && m.instanceOwner != this)
			{
				m = new Material(m) { instanceOwner = this };
				m.name = shared[index].name + " (Instance)";
				shared[index] = m;
			}
			return m;
		}

		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Mesh mesh = filter != null ? filter.sharedMesh : null;
				if (mesh == null) return new Bounds(transform.position, Vector3.one);
				Bounds local = mesh.bounds;
				Vector3 min = local.min, max = local.max;
				Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
				for (int i = 1; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
				return world;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			positions[index] = position;
		}
	}

	public class MeshFilter : Component
	{
		Mesh shared;

		public Mesh sharedMesh { get { return shared; } set { shared = value; } }

		// As in Unity, .mesh gives this filter its own copy of the shared mesh on first access.
		public Mesh mesh
		{
			get
			{
				if (shared == null) shared = new Mesh { instanceOwner = this };
				else if (shared.instanceOwner != this)
				{
					Mesh copy = new Mesh(shared) { instanceOwner = this };
					copy.name = shared.name + " Instance";
					shared = copy;
				}
				return shared;
			}
			set { shared = value; }
		}
	}
}
