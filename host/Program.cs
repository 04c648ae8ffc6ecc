// The start: a console program that does the engine's part for the game's boot and menu scenes.
// It builds the boot objects (Boot.cs), runs frames and reads standard input, one command a line:
//   press NAME [N]          a key, button or input action held for N frames (one when left out), then released
//   click Type.Method [args] a click on the button wired to that public handler of the live Type
//   type TEXT               text typed on the keyboard
//   wait N                  run N frames
//   screen                  print the active UI texts in hierarchy order
//   quit                    quit (end of input quits too)
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;

public static class Program
{
    const int StartFrames = 60;

    public static int Main(string[] args)
    {
        Boot.Start();
        EngineLoop.Frames(StartFrames);
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (!Run(line)) break;
        }
        EngineLoop.Quit();
        return 0;
    }

    // Runs one command; false when it asks to quit.
    static bool Run(string line)
    {
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "press":
                string[] press = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string control = press.Length > 0 ? press[0] : "";
                if (!InputDriver.Press(control)) Console.WriteLine($"press: no key, button or action named '{control}'");
                EngineLoop.Frames(press.Length > 1 && int.TryParse(press[1], out int held) ? held : 1);
                InputDriver.Release(control);
                EngineLoop.Frame();
                return true;
            case "click":
                Click(rest);
                EngineLoop.Frame();
                return true;
            case "type":
                InputDriver.TypeText(rest);
                EngineLoop.Frame();
                return true;
            case "wait":
                EngineLoop.Frames(int.TryParse(rest, out int n) ? n : 1);
                return true;
            case "screen":
                ScreenPrinter.Print(Console.Out);
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine($"unknown command '{verb}': press, click, type, wait, screen, quit");
                return true;
        }
    }

    // click Type.Method [args]: invokes the public handler on the live object of that type, as the
    // button that a scene wires to it would.
    static void Click(string rest)
    {
        string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].LastIndexOf('.') < 1) { Console.WriteLine("click: Type.Method [args]"); return; }
        string typeName = parts[0].Substring(0, parts[0].LastIndexOf('.'));
        string methodName = parts[0].Substring(typeName.Length + 1);
        Type type = Boot.FindType(typeName);
        UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        if (target == null) { Console.WriteLine($"click: no live {typeName}"); return; }
        string[] args = parts.Skip(1).ToArray();
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.Name == methodName && m.GetParameters().Length >= args.Length
                && m.GetParameters().Skip(args.Length).All(p => p.IsOptional || typeof(Delegate).IsAssignableFrom(p.ParameterType)))
            // An overload whose arguments are plain values before one that looks up a live object.
            .OrderBy(m => m.GetParameters().Take(args.Length).Count(p => typeof(UnityEngine.Object).IsAssignableFrom(p.ParameterType)))
            .ThenBy(m => m.GetParameters().Length).FirstOrDefault();
        if (method == null) { Console.WriteLine($"click: {typeName} has no public {methodName} taking {args.Length} argument(s)"); return; }
        ParameterInfo[] ps = method.GetParameters();
        // Parameters left out take their defaults (a callback none), as the scene's button passes none for them.
        object[] values = ps.Select(p => p.IsOptional ? p.DefaultValue : null).ToArray();
        for (int i = 0; i < args.Length; i++)
            values[i] = Convert(args[i], ps[i].ParameterType);
        try { method.Invoke(target, values); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    static object Convert(string s, Type t)
    {
        if (t == typeof(string)) return s;
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
            return UnityEngine.Object.FindObjectsOfType(t).FirstOrDefault(o => o.name == s);
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }
}
