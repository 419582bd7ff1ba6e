using UnityEngine;
public class TestMono : MonoBehaviour
{
    /// <summary>
    /// Public so Unity serialises it and it can be set in the Inspector.
    /// </summary>
    public float timeScale;

    private void Update()
    {
    }
}
