/*
 * The cameras that planar reflections render for; player cameras take the first empty slot.
 */
using UnityEngine;

public static class Reflection
{
    public static Camera[] cams = new Camera[4];
}
