/*
 * Flattens a dictionary into two parallel lists so it can be serialized, and adds the pairs back
 * into a dictionary on load. Entry i of keys pairs with entry i of values.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class SerializableDictionary<T, T2>
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(Dictionary<T,T2> dict)
    {
        keys = new List<T>();
        values = new List<T2>();

        foreach(KeyValuePair<T,T2> pair in dict)
        {
            keys.Add(pair.Key);
            values.Add(pair.Value);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Load(Dictionary<T,T2> dict)
    {
        dict ??= new Dictionary<T, T2>();

        if(keys == null || values == null)
        {
            GameDebug.LogWarning("There are no keys or values to Deserialize for the SerializableDictionary While loading it");
            return;
        }
        
        for(int i = 0; i < keys.Count; ++i)
        {
            // Add throws if the target already holds one of the keys, and a values list shorter
            // than keys throws on indexing.
            dict.Add(keys[i], values[i]);
        }
    }

    public List<T> keys;
    public List<T2> values;
}
