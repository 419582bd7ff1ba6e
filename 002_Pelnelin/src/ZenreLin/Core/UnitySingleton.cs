using System;
using UnityEngine;

namespace ZenreLin.Core
{
    /// <summary>Marks a UnitySingleton: a MonoBehaviour that lives once, across scenes.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class UnitySingletonAttribute : Attribute
    {
    }

    /// <summary>
    /// A MonoBehaviour of which one lives, kept across scene loads: Instance finds it, or makes it
    /// on a new GameObject. A second one destroys itself. Subclasses set up in OnAwake.
    /// </summary>
    public abstract class UnitySingleton<T> : MonoBehaviour where T : UnitySingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null) new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = (T)this;
            DontDestroyOnLoad(gameObject);
            OnAwake();
        }

        protected virtual void OnAwake()
        {
        }
    }
}
