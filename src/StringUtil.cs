/*
 * String helpers: EnumerateStringList splits a comma-separated list into its trimmed, non-empty items.
 */
using System;
using System.Linq;

namespace eToile.Utility
{
    public static class StringUtil
    {
        public static string[] EnumerateStringList(string list)
        {
            if (string.IsNullOrEmpty(list))
                return new string[0];
            return list.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }
    }
}
