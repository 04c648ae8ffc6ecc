// Stand-in for UnityEngine.ScriptableObject (engine): data assets; CreateInstance fills serialized fields, then Awake/OnEnable.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject() { }

        public static ScriptableObject CreateInstance(Type type) => Runtime.CreateScriptableObject(type, null);
        public static ScriptableObject CreateInstance(string className)
        {
            var t = Runtime.FindType(className);
            // An unknown class name gives null silently here; Unity also logs that no script has
            // that name.
            return t == null ? null : CreateInstance(t);
        }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }




    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

}
