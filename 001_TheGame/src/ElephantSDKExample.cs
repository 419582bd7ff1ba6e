using UnityEngine;

public class ElephantSDKExample : MonoBehaviour
{
	private void Start()
	{
	}

	private void LoadLevel(int level)
	{
	}

	private void CompleteLevel()
	{
	}

	private void FailLevel()
	{
	}

	private void Update()
	{
	}

	public GameObject[] objects;

	private int currentLevel;
}
