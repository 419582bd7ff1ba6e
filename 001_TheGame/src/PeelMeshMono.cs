using System.Collections.Generic;
using UnityEngine;
using ZenreLin.Utils;

public class PeelMeshMono : MonoBehaviour
{
	public GameObject peelingGameObj;
	
	public GameObject peelingParent;

	public GameObject knifeGameObj;

	/// <summary>
	/// Plain instance owned by this component rather than a separate scene object.
	/// </summary>
	PeelMesh peelMesh;

	PeelMesh.CutToolData cutToolData;
	
	public List<Vector3> localPath;
	public List<Vector3> worldPath;
	public List<Vector2> uvList;

	public float rayDistance;
	public Timer timer;

	public float rollSpeed;

	/// <summary>The peeling object's mesh is the reference; the shell is a new mesh on a child of the peeling parent.</summary>
	void Awake()
	{
		var shell = new GameObject("Shell");
		shell.transform.SetParent(peelingParent.transform, false);
		peelMesh = new PeelMesh
		{
			peelingTransform = peelingGameObj.transform,
			referenceMesh = peelingGameObj.GetComponent<MeshFilter>().sharedMesh,
			shellMesh = shell.AddComponent<MeshFilter>().mesh,
			shellTransform = shell.transform,
			rollSpeed = rollSpeed,
		};
		shell.AddComponent<MeshRenderer>();
		peelMesh.CalculateTriangleCenters();
	}

	/// <summary>
	/// Each frame the knife cuts the triangles within rayDistance of it; their corners join the
	/// path, and the shell, rolled on, is rebuilt from it.
	/// </summary>
	void Update()
	{
		var knife = knifeGameObj.transform;
		var peeling = peelMesh.peelingTransform;
		cutToolData = new PeelMesh.CutToolData
		{
			position = peeling.InverseTransformPoint(knife.position),
			localUpNormal = peeling.InverseTransformDirection(knife.up),
			localRightNormal = peeling.InverseTransformDirection(knife.right),
			cutToolTransform = knife,
		};
		var cutSomething = false;
		foreach (var triangle in peelMesh.FindTriangles(cutToolData.position, rayDistance))
		{
			if (peelMesh.IsCutTriangle(triangle))
				continue;
			peelMesh.CutTriangle(triangle, cutToolData, out var hit);
			localPath.Add(hit.localPos[0]);
			localPath.Add(hit.localPos[1]);
			uvList.Add(hit.uv[0]);
			uvList.Add(hit.uv[1]);
			cutSomething = true;
		}
		peelMesh.RollUp(Time.deltaTime);
		peelMesh.SetShellVertices(localPath, uvList, cutToolData);
		if (!cutSomething)
			return;
		peelMesh.GetVerticesWorldPos(worldPath, localPath.ToArray());
	}
	
	/// <summary>
	/// Unity calls this only to draw editor gizmos; it does not run in player builds.
	/// </summary>
	void OnDrawGizmos()
	{
	}
}
