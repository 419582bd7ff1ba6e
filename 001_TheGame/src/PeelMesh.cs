using System.Collections.Generic;
using Pelnelin.ZenreLin.Math;
using UnityEngine;

/// <summary>
/// Plain class, not a MonoBehaviour, so it is never attached to a GameObject and reaches the scene
/// only through the Transform fields.
/// </summary>
public class PeelMesh
{
	public struct MeshPeelData
	{
		public bool cut;
	}
	
	/// <summary>
	/// Three separate arrays; nothing in the struct keeps their lengths equal.
	/// </summary>
	public struct HitData
	{
		public Vector3[] localPos;
		public Vector3[] normal;
		public Vector2[] uv;
	}
	
	public struct RollUpData
	{
		public Vector3 axis;
		public float angle;
	}

	public struct CutToolData
	{
		public Vector3 position;
		public Vector3 localUpNormal;
		public Vector3 localRightNormal;
		public Transform cutToolTransform;
	}

	public Transform peelingTransform;
	public Mesh referenceMesh;
	public Mesh shellMesh;
	public Transform shellTransform;
	public float rollSpeed;
	
	MeshPeelData[] meshPeelData;
	int[] triangleList;
	Vector3[] vertices;
	Vector3[] triangleCenter;
	bool[] triangleCut;
	List<RollUpData> rollUpDataList;
	int shellVertexCounter;

	/// <summary>
	/// The peeled shell: the cut points, in pairs across the cut (left, right), make a strip of
	/// quads. A point that joins it rolls up from angle 0 about the tool's right axis then, and
	/// shows turned by its angle.
	/// </summary>
	public void SetShellVertices(List<Vector3> localPosVertices, List<Vector2> uvList, CutToolData cutToolData)
	{
		var strip = new List<Vector3>();
		var indices = new List<int>();
		for (int i = rollUpDataList.Count; i < localPosVertices.Count; i++)
			rollUpDataList.Add(new RollUpData { axis = cutToolData.localRightNormal, angle = 0f });
		for (int i = 0; i < localPosVertices.Count; i++)
		{
			var roll = Quaternion.AngleAxis(rollUpDataList[i].angle, rollUpDataList[i].axis);
			strip.Add(roll * localPosVertices[i]);
			if (i >= 3 && i % 2 == 1)
				indices.AddRange(new[] { i - 3, i - 2, i - 1, i - 1, i - 2, i });
		}
		shellMesh.SetVertices(strip.ToArray());
		shellMesh.SetUVs(0, uvList.ToArray());
		shellMesh.SetIndices(indices.ToArray(), MeshTopology.Triangles, 0);
		shellVertexCounter = strip.Count;
	}

	public void GetVerticesWorldPos(List<Vector3> worldPos, Vector3[] localPos)
	{
		worldPos.Clear();
		foreach (var pos in localPos)
			worldPos.Add(peelingTransform.TransformPoint(pos));
	}

	/// <summary>A cut vertex peels off; its place on the shell rolls up (SetShellVertices).</summary>
	public void CutVertices(int idx, Vector3 rightAxis)
	{
		if (meshPeelData[idx].cut)
			return;
		meshPeelData[idx].cut = true;
	}

	/// <summary>Each cut vertex of the shell turns on about its axis by rollSpeed degrees a second.</summary>
	public void RollUp(float deltaTime)
	{
		for (int i = 0; i < rollUpDataList.Count; i++)
		{
			var rollUp = rollUpDataList[i];
			rollUp.angle += rollSpeed * deltaTime;
			rollUpDataList[i] = rollUp;
		}
	}

	public bool IsCutVertices(int idx)
	{
		return meshPeelData[idx].cut;
	}

	/// <summary>
	/// The out parameter must be assigned on every path before returning.
	/// </summary>
	public void CutTriangle(int triangleIdx, CutToolData cutToolData, out HitData hitData)
	{
		// The triangle and its corners are cut; hitData has its three corners as they were.
		triangleCut[triangleIdx] = true;
		var normals = referenceMesh.normals;
		var uvs = referenceMesh.uv;
		hitData = new HitData { localPos = new Vector3[3], normal = new Vector3[3], uv = new Vector2[3] };
		for (int corner = 0; corner < 3; corner++)
		{
			int vertex = triangleList[triangleIdx * 3 + corner];
			hitData.localPos[corner] = vertices[vertex];
			hitData.normal[corner] = vertex < normals.Length ? normals[vertex] : Vector3.zero;
			hitData.uv[corner] = vertex < uvs.Length ? uvs[vertex] : Vector2.zero;
			CutVertices(vertex, cutToolData.localRightNormal);
		}
	}

	/// <summary>Reads the reference mesh: its triangles, their centres, and nothing cut yet.</summary>
	public void CalculateTriangleCenters()
	{
		triangleList = referenceMesh.GetIndices(0);
		vertices = referenceMesh.vertices;
		triangleCenter = new Vector3[triangleList.Length / 3];
		triangleCut = new bool[triangleCenter.Length];
		meshPeelData = new MeshPeelData[vertices.Length];
		rollUpDataList = new List<RollUpData>();
		for (int i = 0; i < triangleCenter.Length; i++)
			triangleCenter[i] = (vertices[triangleList[i * 3]] + vertices[triangleList[i * 3 + 1]] + vertices[triangleList[i * 3 + 2]]) / 3f;
	}

	/// <summary>The triangles that come within radius of the centre (both in the peeling object's space).</summary>
	public int[] FindTriangles(Vector3 center, float radius)
	{
		var found = new List<int>();
		for (int i = 0; i < triangleCenter.Length; i++)
		{
			var closest = TriangleMath.GetClosestPointOnTriangle(vertices[triangleList[i * 3]], vertices[triangleList[i * 3 + 1]], vertices[triangleList[i * 3 + 2]], center);
			if ((closest - center).sqrMagnitude <= radius * radius)
				found.Add(i);
		}
		return found.ToArray();
	}

	public bool IsCutTriangle(int triangleIdx)
	{
		return triangleCut[triangleIdx];
	}
}
