using System.Collections.Generic;
using UnityEngine;
using ZenreLin.Utils;
using MeshJob;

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

	void Awake()
	{
	}

	void Update()
	{
	}
	
	/// <summary>
	/// Unity calls this only to draw editor gizmos; it does not run in player builds.
	/// </summary>
	void OnDrawGizmos()
	{
	}
}
