/*
 * Lets Unity serialize a List by copying its items into the values list before serialization and
 * re-adding them in order afterwards. A null values list leaves it empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin.ZenreLin.DataStructures;

[System.Serializable]
public class SerializedList<T> : List<T>, ISerializationCallbackReceiver
{
    [SerializeField]
    private List<T> values;

    public void OnBeforeSerialize()
    {
        this.values = new List<T>(this);
    }

    public void OnAfterDeserialize()
    {
        Clear();
        if(this.values != null)
            for (int i = 0; i < this.values.Count; i++)
                this.Add(this.values[i]);
    }
}
