using System.Collections.Generic;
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

	public void SetShellVertices(List<Vector3> localPosVertices, List<Vector2> uvList, CutToolData cutToolData)
	{
	}

	public void GetVerticesWorldPos(List<Vector3> worldPos, Vector3[] localPos)
	{
	}

	public void CutVertices(int idx, Vector3 rightAxis)
	{
	}

	public bool IsCutVertices(int idx)
	{
		return default;
	}

	/// <summary>
	/// The out parameter must be assigned on every path before returning.
	/// </summary>
	public void CutTriangle(int triangleIdx, CutToolData cutToolData, out HitData hitData)
	{
		// default leaves all three arrays of hitData null.
		hitData = default;
	}

	public void CalculateTriangleCenters()
	{
	}

	public int[] FindTriangles(Vector3 center, float radius)
	{
		// default for int[] is null, not an empty array.
		return default;
	}

	public bool IsCutTriangle(int triangleIdx)
	{
		return default;
	}
}
