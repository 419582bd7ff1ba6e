using UnityEngine;

namespace TheGame.Scripts.Creative
{
    /// <summary>
    /// Holds a callback that receives a fixed 450 by 720 layout size. Listen always returns null
    /// and OnGUI draws nothing.
    /// </summary>
    public class OnGUIHelper : MonoBehaviour
    {
        public delegate bool OnGUICallback(int width, int height);

        const int width = 450;
        const int height = 720;
        public float scale;
        public OnGUICallback callback;

        public static OnGUIHelper Listen(OnGUICallback callback, string name)
        {
            return null;
        }

        void OnGUI()
        {
        }
    }
}
