// Stand-in for DialogueLua (dialogue library, imported by the game through the DialogueEditor namespace): a table of dialogue variables.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DialogueEditor
{
    public static class DialogueLua
    {
        static readonly Dictionary<string, object> s_Variables = new Dictionary<string, object>();

        /// <summary>The variable's value; an unset variable is nil (false, 0, "").</summary>
        public static Lua.Result GetVariable(string variable)
        {
            s_Variables.TryGetValue(variable ?? "", out object value);
            return new Lua.Result(value);
        }

        /// <summary>Sets a dialogue variable (host/ and tests set the ones the game reads).</summary>
        public static void SetVariable(string variable, object value)
        {
            s_Variables[variable ?? ""] = value;
        }
    }

    public static class Lua
    {
        public struct Result
        {
            readonly object _value;

            public Result(object value)
            {
                _value = value;
            }

            public bool AsBool
            {
                get
                {
                    switch (_value)
                    {
                        case bool b: return b;
                        case string s: return string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
                        case IConvertible c: return c.ToDouble(CultureInfo.InvariantCulture) != 0;
                        default: return false;
                    }
                }
            }
        }
    }
}
