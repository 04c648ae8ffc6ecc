// Stand-in for QFSW.QC (Quantum Console): a developer console whose InvokeCommand parses "name arg1 arg2" and
// calls the [Command]-marked static method of that name (found by reflection over the loaded assemblies).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace QFSW.QC
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class CommandAttribute : Attribute
    {
        public string Alias { get; }
        public string Description { get; }

        public CommandAttribute() { }
        public CommandAttribute(string aliasOverride, string description = "")
        {
            Alias = aliasOverride;
            Description = description;
        }
    }

    public static class QuantumConsoleProcessor
    {
        /// <summary>Runs "name arg1 arg2 ..." and returns the command's result; throws when no command has that name.</summary>
        public static object InvokeCommand(string commandString)
        {
            // Arguments are split on spaces only, so none can contain a space; the library also
            // parses quoted strings and other richer syntax.
            string[] parts = (commandString ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            string[] args = parts.Skip(1).ToArray();
            foreach (MethodInfo method in Commands(parts[0]))
            {
                ParameterInfo[] ps = method.GetParameters();
                if (ps.Length != args.Length) continue;
                object[] values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++) values[i] = Convert(args[i], ps[i].ParameterType);
                return method.Invoke(null, values);
            }
            throw new ArgumentException($"No command found with the name '{parts[0]}' taking {args.Length} argument(s)");
        }

        private static IEnumerable<MethodInfo> Commands(string name)
        {
            // Only static methods are searched here, even though the attribute may mark properties
            // and fields; the library also runs instance methods, properties and fields as
            // commands.
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type type in types)
                    foreach (MethodInfo method in type.GetMethods(flags))
                        foreach (CommandAttribute attribute in method.GetCustomAttributes<CommandAttribute>())
                            if (string.Equals(attribute.Alias ?? method.Name, name, StringComparison.OrdinalIgnoreCase))
                                yield return method;
            }
        }

        private static object Convert(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(bool)) return text == "1" || bool.Parse(text);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    public class QuantumConsole : MonoBehaviour
    {
        public static QuantumConsole Instance { get; private set; }

        public bool IsActive { get; private set; }
        public event Action OnActivate;
        public event Action OnDeactivate;

        private void Awake()
        {
            if (Instance == null) Instance = this;
        }

        private void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }

        /// <summary>
        /// shouldFocus is ignored here, while the library focuses its input field when asked.
        /// </summary>
        public void Activate(bool shouldFocus = true)
        {
            if (IsActive) return;
            IsActive = true;
            OnActivate?.Invoke();
        }

        public void Deactivate()
        {
            if (!IsActive) return;
            IsActive = false;
            OnDeactivate?.Invoke();
        }

        public void Toggle()
        {
            if (IsActive) Deactivate(); else Activate();
        }

        /// <summary>Runs the command, logging its result, or the error when it fails.</summary>
        public object InvokeCommand(string command)
        {
            try
            {
                object result = QuantumConsoleProcessor.InvokeCommand(command);
                if (result != null) Debug.Log(result);
                return result;
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
                return null;
            }
        }
    }
}
