/*
 * TextAssetToList returns a TextAsset's text as a list of lines, read with StringReader until
 * ReadLine returns null; empty lines are kept and line endings are dropped.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserPrefs
{

    public static void ReadUserPrefs(TextAsset ta)
    {
    }

    static public List<string> TextAssetToList(TextAsset ta)
    {
        List<string> result = new List<string>();
        System.IO.StringReader reader = new System.IO.StringReader(ta.text);
        while (true)
        {
            var line = reader.ReadLine();
            if (line == null)
                break;

            result.Add(line);
        }

        return result;
    }
}
