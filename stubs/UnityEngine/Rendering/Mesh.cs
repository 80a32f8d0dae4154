// Unity engine stand-in: Mesh, the vertex and triangle data a MeshFilter holds (kept, never drawn).
using System;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector3[] norms = new Vector3[0];
		Color[] cols = new Color[0];
		int[] tris = new int[0];
		Bounds box;
		internal Object instanceOwner;

		public Mesh() { }

		internal Mesh(Mesh source)
		{
			verts = source.vertices;
			norms = source.normals;
			cols = source.colors;
			tris = source.triangles;
			box = source.box;
		}

		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value != null ? (Vector3[])value.Clone() : new Vector3[0]; RecalculateBounds(); } }
		public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = value != null ? (Vector3[])value.Clone() : new Vector3[0]; } }
		public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = value != null ? (Color[])value.Clone() : new Color[0]; } }
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = value != null ? (int[])value.Clone() : new int[0]; RecalculateBounds(); } }
		public int vertexCount { get { return verts.Length; } }
		public Bounds bounds { get { return box; } set { box = value; } }

		/// <summary>
		/// The submesh index is ignored and every triangle is returned; Unity returns only that
		/// submesh's triangles and rejects an index out of range.
		/// </summary>
		public int[] GetTriangles(int submesh) { return triangles; }

		public void RecalculateBounds()
		{
			if (verts.Length == 0) { box = new Bounds(Vector3.zero, Vector3.zero); return; }
			box = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts) box.Encapsulate(v);
		}

		public void RecalculateNormals()
		{
			Vector3[] sum = new Vector3[verts.Length];
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 n = Vector3.Cross(verts[tris[i + 1]] - verts[tris[i]], verts[tris[i + 2]] - verts[tris[i]]);
				for (int k = 0; k < 3; k++) sum[tris[i + k]] += n;
			}
			for (int i = 0; i < sum.Length; i++) sum[i] = sum[i].normalized;
			norms = sum;
		}
	}
}
