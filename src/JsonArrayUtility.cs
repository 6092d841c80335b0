/*
 * Converts arrays to and from JSON through Unity's JsonUtility, which cannot handle a top-level
 * array, by wrapping the array in an object.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using UnityEngine;
using UnityEngine.UI;

public static class JsonArrayUtility
{
    /// <summary>
    /// Expects the object form {"Items": [...]} that ToJsonArray writes, not a bare array.
    /// </summary>
    public static T[] FromJsonArray<T>(string json)
    {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }

    public static string ToJsonArray<T>(T[] array)
    {
         return JsonUtility.ToJson(new Wrapper<T>{  Items = array   });
    }

    public static string ToJsonArray<T>(T[] array, bool prettyPrint)
    {
         return JsonUtility.ToJson(new Wrapper<T>{  Items = array   }, prettyPrint);
    }

    [Serializable]
    private class Wrapper <T>
    {
        public T[] Items;
    }
}
