using UnityEngine;
using UnityEngine.UI;

namespace ZenreLin
{
    public static class GameObjectExtensions
    {
        public static void DalRemoveComponent<T>(this GameObject go) where T:Component
        {
            
        }

        public static void DalRemoveComponentImmediate<T>(this GameObject go) where T:Component
        {
            
        }
        
        public static void DalRemoveComponents<T>(this GameObject go) where T:Component
        {
            
        }
        
        public static void DalRemoveComponentsImmediate<T>(this GameObject go) where T:Component
        {
            
        }

        /// <summary>
        /// Constrained to class rather than Component, so interface types are also accepted.
        /// </summary>
        public static T DalAddComponentOnce<T>(this GameObject go) where T:class
        {
            return null;
        }

        public static RectTransform DalRectTransform(this GameObject go)
        {
            return null;
        }
        
        public static void DalDisableChildButtons(this GameObject go)
        {
            
        }
        
        /// <summary>
        /// Applies the layer to the children as well as to this object.
        /// </summary>
        public static void DalSetLayerApplyToChildren(this GameObject go, int layer)
        {
            
        }
        
        /// <summary>
        /// Unlike GetComponentsInChildren, this is meant to exclude the object's own components.
        /// </summary>
        public static T[] DalGetComponentsInChildOnly<T>(this GameObject go) where T:Component
        {
            return null;
        }

        /// <summary>
        /// Creates a new named object under this one.
        /// </summary>
        public static GameObject DalEmptyChild(this GameObject gameObject,string name)
        {
            return default(GameObject);
        }
    }
}
