// Stand-in for UnityEngine.SystemInfo, UnityEngine.Profiling and UnityEngine.Assertions (engine): fixed facts, no-op samples,
// assertions that throw AssertionException.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>
        /// Gives the same constant on every machine, unlike Unity, where this identifies the
        /// device.
        /// </summary>
        public static string deviceUniqueIdentifier => "00000000000000000000000000000000";
        public static string deviceName => Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.ToString();
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static bool enabled { get; set; }
        /// <summary>
        /// Records nothing and does not check that samples are paired, unlike Unity, which marks a
        /// named region in the Profiler.
        /// </summary>
        public static void BeginSample(string name) { }
        public static void BeginSample(string name, Object targetObject) { }
        public static void EndSample() { }
    }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
    }

    public static class Assert
    {
        public static bool raiseExceptions = true;
        private static void Fail(string message, string user)
        {
            if (raiseExceptions) throw new AssertionException(message, user);
            Debug.LogAssertion(message + (user == null ? "" : "\n" + user));
        }
        public static void IsTrue(bool condition, string message = null) { if (!condition) Fail("Value was False", message); }
        public static void IsFalse(bool condition, string message = null) { if (condition) Fail("Value was True", message); }
        public static void IsNull(object value, string message = null) { if (!(value == null || (value is Object o && !o))) Fail("Value was not Null", message); }
        public static void IsNotNull(object value, string message = null) { if (value == null || (value is Object o && !o)) Fail("Value was Null", message); }
        public static void AreEqual<T>(T expected, T actual, string message = null) { if (!Equals(expected, actual)) Fail("Values are not equal. Expected: " + expected + " == " + actual, message); }
        public static void AreNotEqual<T>(T expected, T actual, string message = null) { if (Equals(expected, actual)) Fail("Values are equal. Expected: " + expected + " != " + actual, message); }
    }
}
