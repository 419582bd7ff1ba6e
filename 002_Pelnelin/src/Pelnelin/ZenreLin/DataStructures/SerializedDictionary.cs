/*
 * Lets Unity serialize a Dictionary by copying its entries into two parallel lists before
 * serialization and rebuilding it from them afterwards. Only the keys and values lists are
 * serialized, and the dictionary contents are derived from them. The closed subclasses at the end
 * give each key and value combination a fixed, non-generic type to use as a field.
 */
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

    public void OnBeforeSerialize()
    {
        // Keys and Values of one Dictionary enumerate in the same order, so index i in both lists
        // is one entry.
        this.keys = new List<K>(Keys);
        this.values = new List<V>(Values);
    }

    public void OnAfterDeserialize()
    {
        // Clearing first stops earlier entries from mixing with the restored ones.
        Clear();
        // A null keys list leaves the dictionary empty. Values must hold at least as many items as
        // keys, and a repeated key keeps its last value.
        if (this.keys != null)
            for (int i = 0; i < this.keys.Count; i++)
                this[this.keys[i]] = this.values[i];
    }
}

/// <summary>
/// A named table for SaveFile: a class around a SerializedDictionary, so each key and value type
/// has its own serializable type.
/// </summary>
[System.Serializable]
public class SerializedDic<K, V>
{
    public SerializedDictionary<K, V> dictionary = new SerializedDictionary<K, V>();
}

[System.Serializable] public class StringStringSerializedDic : SerializedDic<string, string> { }
[System.Serializable] public class StringIntSerializedDic : SerializedDic<string, int> { }
[System.Serializable] public class StringFloatSerializedDic : SerializedDic<string, float> { }
[System.Serializable] public class StringBoolSerializedDic : SerializedDic<string, bool> { }
[System.Serializable] public class StringLongSerializedDic : SerializedDic<string, long> { }
[System.Serializable] public class StringStringListSerializedDic : SerializedDic<string, List<string>> { }
[System.Serializable] public class StringIntListSerializedDic : SerializedDic<string, List<int>> { }
[System.Serializable] public class StringFloatListSerializedDic : SerializedDic<string, List<float>> { }
[System.Serializable] public class StringLongListSerializedDic : SerializedDic<string, List<long>> { }
[System.Serializable] public class StringBoolListSerializedDic : SerializedDic<string, List<bool>> { }
[System.Serializable] public class StringToStringStringSerializedDic : SerializedDic<string, Dictionary<string, string>> { }
[System.Serializable] public class StringToStringIntSerializedDic : SerializedDic<string, Dictionary<string, int>> { }
[System.Serializable] public class StringToStringFloatSerializedDic : SerializedDic<string, Dictionary<string, float>> { }
[System.Serializable] public class StringToStringBoolSerializedDic : SerializedDic<string, Dictionary<string, bool>> { }
