using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin.ZenreLin.DataStructures;

[System.Serializable]
public class SerializedDictionary<K, V> : Dictionary<K, V>, ISerializationCallbackReceiver
{
    [SerializeField]
    private List<K> keys;
    [SerializeField]
    private List<V> values;

    /// <summary>
    /// Keys and values are copied into two parallel lists, because Unity serializes lists but not a
    /// Dictionary.
    /// </summary>
    public void OnBeforeSerialize()
    {
        this.keys = new List<K>(Keys);
        this.values = new List<V>(Values);
    }

    public void OnAfterDeserialize()
    {
        // The entries are rebuilt from the lists; index i of keys pairs with index i of values, so
        // both lists must have the same length.
        Clear();
        if (this.keys != null)
            for (int i = 0; i < this.keys.Count; i++)
                this[this.keys[i]] = this.values[i];
    }
}
