/*
 * Adds an extension method that tests whether a component is an instance of a given type.
 */
using UnityEngine;

public static class ComponentExtensions
{
    public static bool IsComponentOfType<T>(this Component component)
    {
        return component is T;
    }
}
