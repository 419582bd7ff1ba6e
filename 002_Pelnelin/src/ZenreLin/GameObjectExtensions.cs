/*
 * Extension helpers for GameObjects. They remove components, add a component only when none is
 * present, set a layer down a hierarchy, and destroy or create objects. Several delegate to
 * Transform extensions of the same name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenreLin
{
    public static class GameObjectExtensions
    {
        public static void DalRemoveComponent<T>(this GameObject go) where T:Component
        {
            // GetComponent finds at most one component, so only the first component of type T is
            // destroyed, at the end of the frame.
            var component = go.GetComponent<T>();
            if (component != null) Object.Destroy(component);
        }

        public static void DalRemoveComponentImmediate<T>(this GameObject go) where T:Component
        {
            var component = go.GetComponent<T>();
            if (component != null) Object.DestroyImmediate(component);
        }
        
        public static void DalRemoveComponents<T>(this GameObject go) where T:Component
        {
            // Destroys every component of type T on this object itself, not on its children.
            foreach (var component in go.GetComponents<T>()) Object.Destroy(component);
        }
        
        public static void DalRemoveComponentsImmediate<T>(this GameObject go) where T:Component
        {
            foreach (var component in go.GetComponents<T>()) Object.DestroyImmediate(component);
        }

        public static T DalAddComponentOnce<T>(this GameObject go) where T:class
        {
            // T is constrained only to class, so the Type-based AddComponent is used and its
            // result is cast with as.
            return go.GetComponent<T>() ?? go.AddComponent(typeof(T)) as T;
        }

        public static RectTransform DalRectTransform(this GameObject go)
        {
            return go.transform as RectTransform;
        }
        
        /// <summary>Makes the buttons among the children (not on this object) unclickable.</summary>
        public static void DalDisableChildButtons(this GameObject go)
        {
            foreach (var button in go.DalGetComponentsInChildOnly<Button>()) button.interactable = false;
        }
        
        public static void DalSetLayerApplyToChildren(this GameObject go, int layer)
        {
            // Recurses depth first: each object takes the layer before its children do, so the
            // whole hierarchy below it is covered.
            go.layer = layer;
            foreach (Transform child in go.transform) child.gameObject.DalSetLayerApplyToChildren(layer);
        }
        
        public static T[] DalGetComponentsInChildOnly<T>(this GameObject go) where T:Component
        {
            return go.transform.DalGetComponentsInChildOnly<T>();
        }

        /// <summary>Destroys the object: at the end of the frame in play, at once in the editor.</summary>
        public static void DalDestroy(this GameObject go)
        {
            // Object.Destroy cannot be used in edit mode, which is why the editor path destroys at
            // once.
            if (Application.isPlaying) Object.Destroy(go);
            else Object.DestroyImmediate(go);
        }

        public static GameObject DalEmptyChild(this GameObject gameObject,string name)
        {
            // Wraps the Transform overload and returns the GameObject of the transform it gives
            // back.
            return gameObject.transform.DalEmptyChild(name).gameObject;
        }
    }
}
