using UnityEngine;

namespace TheGame.Scripts.Creative
{
    /// <summary>
    /// Holds a callback that draws in a fixed 450 by 720 layout, scaled to the screen's height;
    /// the helper goes once the callback says it is done (returns true).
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
            var helper = new GameObject(name).AddComponent<OnGUIHelper>();
            helper.callback = callback;
            return helper;
        }

        void OnGUI()
        {
            scale = Screen.height / (float)height;
            if (callback == null || callback(width, height))
                Destroy(gameObject);
        }
    }
}
