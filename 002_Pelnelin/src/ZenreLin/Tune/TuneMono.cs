using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelnelin.Ecs;
using UnityEngine;

namespace ZenreLin.Tune
{
    /// <summary>
    /// Gathers fields marked with TunedInSerializer from every system so their values can be
    /// adjusted at runtime.
    /// </summary>
    public class TuneMono : MonoBehaviour
    {
        private SystemManager systemManager;

        /// <summary>
        /// Only this list is filled. The int and bool lists are never set here.
        /// </summary>
        public List<TunedValue> floatValues;
        public List<TunedValue> intValues;
        public List<TunedValue> boolValues;

        public struct TunedValue
        {
            public FieldInfo fieldInfo;
            public global::Pelnelin.Ecs.System system;
        }

        public static void Tune(SystemManager systemManager)
        {
            // Needs a prefab named TuneMono in a Resources folder.
            var prefab = Resources.Load<TuneMono>("TuneMono");
            var clone  = Instantiate(prefab);
            clone.Setup(systemManager);
        }

        void Setup(SystemManager sysManager)
        {
            systemManager      = sysManager;
            floatValues = new();
            foreach (var system in systemManager.allSystems)
            {
                var systemType = system.GetType();
                // Private instance fields count too. Static fields are never gathered.
                var flags = BindingFlags.Instance
                          | BindingFlags.Public
                          | BindingFlags.NonPublic;
                var fields = systemType.GetFields(flags);
                foreach (var prop in fields.Where(prop => prop.IsDefined(typeof(TunedInSerializer))))
                {
                    var type = prop.FieldType;
                    // The field must be exactly float. Other types are skipped even when they
                    // carry the attribute.
                    if (type == typeof(float))
                    {
                        floatValues.Add(new()
                        {
                            fieldInfo = prop,
                            system = system,
                        });
                    }
                }
            }
        }
    }
}
