// The boot and menu scenes' part: creates the objects those scenes would hold and wires their
// references as the scenes would. Types not yet in the build are skipped.
using System;
using System.Linq;
using UnityEngine;

public static class Boot
{
    static readonly System.Reflection.Assembly GameAssembly = typeof(SpringFloat).Assembly;

    /// <summary>The boot scene's objects: each a GameObject named after its component.</summary>
    static readonly string[] BootComponents = { "UpdateManager", "Game", "MainMenu" };

    public static void Start()
    {
        foreach (string name in BootComponents)
        {
            Type type = FindType(name);
            if (type == null || !typeof(Component).IsAssignableFrom(type)) continue;
            new GameObject(name).AddComponent(type);
        }
    }

    public static Type FindType(string name) =>
        GameAssembly.GetType(name) ?? GameAssembly.GetTypes().FirstOrDefault(t => t.Name == name);
}
