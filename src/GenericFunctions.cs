using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers shared by gameplay and menus.
/// </summary>
public static class GenericFunctions
{
    /// <summary>
    /// Adds every descendant of root named name to results, depth first.
    /// </summary>
    public static void FindChildByName(Transform root, ref List<Transform> results, string name)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (child.name == name)
            {
                results.Add(child);
            }
            FindChildByName(child, ref results, name);
        }
    }

    /// <summary>
    /// Whether the store still locks the item: only a purchase the store reports unlocks it.
    /// </summary>
    public static bool IsItemLockedInStore(string itemId)
    {
        return !Store.IsPurchased(itemId);
    }
}
