// Stand-in for MeshCombineUtility of Unity's standard assets, written from CombineChildren's calls.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility {

	public struct MeshInstance {
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	// One mesh holding the triangles of each instance's submesh, with its vertices and normals
	// moved by its transform. Triangle lists serve whether strips are asked for or not.
	public static Mesh Combine (MeshInstance[] combines, bool generateStrips) {
		List<Vector3> vertices = new List<Vector3>();
		List<Vector3> normals = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		foreach (MeshInstance combine in combines) {
			int offset = vertices.Count;
			Mesh mesh = combine.mesh;
			for (int i = 0; i < mesh.vertices.Length; i++) {
				vertices.Add(combine.transform.MultiplyPoint(mesh.vertices[i]));
				normals.Add(i < mesh.normals.Length ? combine.transform.MultiplyVector(mesh.normals[i]) : Vector3.zero);
				uv.Add(i < mesh.uv.Length ? mesh.uv[i] : new Vector2(0, 0));
			}
			foreach (int index in mesh.GetTriangles(combine.subMeshIndex))
				triangles.Add(index + offset);
		}
		Mesh combined = new Mesh();
		combined.vertices = vertices.ToArray();
		combined.normals = normals.ToArray();
		combined.uv = uv.ToArray();
		combined.triangles = triangles.ToArray();
		return combined;
	}
}
