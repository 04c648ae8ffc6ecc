/*
 * Lookups in lists of identified items: Get(list, OfID(id)) is the first item with that ID.
 */
using System;
using System.Collections.Generic;

public static class Struct
{
    public interface IIdentified
    {
        string ID { get; }
    }

    public static Func<IIdentified, bool> OfID(string id)
    {
        return item => item != null && item.ID == id;
    }

    public static T Get<T>(IEnumerable<T> items, Func<IIdentified, bool> match) where T : IIdentified
    {
        foreach (var item in items)
        {
            if (match(item))
            {
                return item;
            }
        }
        return default;
    }
}
