/*
 * Returns the stored value for key, or the type's default, null for classes, when missing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DictionaryExtension
{
    public static Tvalue GetValueOrDefault<Tkey,Tvalue>(this Dictionary<Tkey,Tvalue> dictionary,Tkey key)
    {
        Tvalue value;
        dictionary.TryGetValue(key,out value);
        return value;
    }
}
