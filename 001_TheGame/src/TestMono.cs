using UnityEngine;
public class TestMono : MonoBehaviour
{
    /// <summary>
    /// Public so Unity serialises it and it can be set in the Inspector.
    /// </summary>
    public float timeScale;

    /// <summary>The game runs at timeScale while this object is on.</summary>
    private void Update()
    {
        Time.timeScale = timeScale;
    }
}
