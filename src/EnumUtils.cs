/*
 * Lists the values of an enum type, and counts them, by casting Enum.GetValues to the type
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Runtime.CompilerServices;

public static class EnumUtils
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerable<T> GetValues<T>()
    {
        // T must be an enum type; Enum.GetValues throws for anything else.
        return Enum.GetValues(typeof(T)).Cast<T>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetNumValues<T>()
    {
        return GetValues<T>().Count();
    }
}
