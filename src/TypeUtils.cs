/*
 * Small generic helpers over arrays of a type: whether an array holds a value.
 */
using System;

public static class TypeUtils<T>
{
    public static bool Contains(T[] array, T value)
    {
        return array != null && Array.IndexOf(array, value) >= 0;
    }
}
