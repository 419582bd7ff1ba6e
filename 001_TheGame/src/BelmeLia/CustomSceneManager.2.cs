using UnityEngine;

namespace BelmeLia
{
    public static class CustomSceneManager
    {
        /// <summary>
        /// A static class cannot be a MonoBehaviour, so any component behaviour sits in this nested
        /// type.
        /// </summary>
        private class SceneLoaderMono : MonoBehaviour
        {
        }
    }
}
