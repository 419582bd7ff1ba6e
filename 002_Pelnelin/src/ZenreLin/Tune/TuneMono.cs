/*
 * Finds, by reflection, each instance field marked with TunedInSerializer on every system a
 * SystemManager holds. Tune loads the TuneMono prefab from Resources, clones it and calls Setup on
 * the clone, which sorts the marked fields into float, int and bool lists, each entry pairing a
 * field with the system it belongs to.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelnelin.Ecs;
using UnityEngine;

namespace ZenreLin.Tune
{
    /// <summary>Marks a system's field whose value TuneMono lets a tester adjust.</summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class TunedInSerializer : System.Attribute
    {
    }

    public class TuneMono : MonoBehaviour
    {
        private SystemManager systemManager;

        public List<TunedValue> floatValues;
        public List<TunedValue> intValues;
        public List<TunedValue> boolValues;

        /// <summary>
        /// A FieldInfo describes a field of a type, not a value; GetValue and SetValue need the
        /// system instance kept beside it.
        /// </summary>
        public struct TunedValue
        {
            public FieldInfo fieldInfo;
            public global::Pelnelin.Ecs.System system;
        }

        public static void Tune(SystemManager systemManager)
        {
            // Resources.Load returns null when no TuneMono asset is at that path, and Instantiate
            // then throws.
            var prefab = Resources.Load<TuneMono>("TuneMono");
            var clone  = Instantiate(prefab);
            clone.Setup(systemManager);
        }

        void Setup(SystemManager sysManager)
        {
            systemManager      = sysManager;
            // Setup replaces the lists, so a second call drops the entries of an earlier one.
            floatValues = new();
            intValues = new();
            boolValues = new();
            foreach (var system in systemManager.allSystems)
            {
                var systemType = system.GetType();
                // Static fields are left out, and private fields declared in a base class of a
                // system are not returned.
                var flags = BindingFlags.Instance
                          | BindingFlags.Public
                          | BindingFlags.NonPublic;
                var fields = systemType.GetFields(flags);
                foreach (var prop in fields.Where(prop => prop.IsDefined(typeof(TunedInSerializer))))
                {
                    var type = prop.FieldType;
                    // The field must be exactly float, int or bool. Other types are skipped even when
                    // they carry the attribute.
                    var list = type == typeof(float) ? floatValues : type == typeof(int) ? intValues : type == typeof(bool) ? boolValues : null;
                    list?.Add(new()
                    {
                        fieldInfo = prop,
                        system = system,
                    });
                }
            }
        }
    }
}
