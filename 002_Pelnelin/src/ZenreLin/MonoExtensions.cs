/*
 * Forwards MonoBehaviour calls to the GameObject and transform it sits on, for RectTransform
 * access and component removal.
 */
using UnityEngine;

namespace ZenreLin
{
    public static class MonoExtensions
    {
        public static RectTransform DalRectTransform(this MonoBehaviour m)
        {
            return m.transform as RectTransform;
        }
        
        public static void RemoveComponent<T> (this MonoBehaviour go) where T:Component
        {
            go.gameObject.DalRemoveComponent<T>();
        }
    }
}
