/*
 * Small helpers shared by player components, each working only on the components of the calling
 * game object, not its children. They log a null reference, run an action on every component that
 * implements a given interface, or set the deactivated flag on all deactivateable siblings.
 */
using System;
using System.Linq;
using UnityEngine;


public static class ObjectUtils
{
    public static void CheckIfNull(this UnityEngine.Object obj, string name, MonoBehaviour context)
    {
        // Unity's overloaded equality also reports destroyed objects as null here.
        if (obj == null)
        {
            Debug.LogError("Component " + name + " in object " + context + " is null!");
        }
    }

    public static void ForeachInterface<T>(this MonoBehaviour obj, Action<T> action)
    {
        // Each component found is cast to T, so T should be an interface or component type.
        var receivers = obj.GetComponents(typeof(T)).Cast<T>();

        foreach (var receiver in receivers)
        {
            action(receiver);
        }
    }
}

public static class DeactivateableExtensions
{
    public static void DeactivateAllComponents(this IDeactivateable obj, bool deactivate)
    {
        // Assumes the implementer is a MonoBehaviour; otherwise mono is null and the next line
        // throws.
        var mono = obj as MonoBehaviour;
        var deactivateableObjects = mono.GetComponents(typeof(IDeactivateable)).Cast<IDeactivateable>();

        foreach (var deactivateable in deactivateableObjects)
        {
            deactivateable.IsDeactivated = deactivate;
        }
    }
}
