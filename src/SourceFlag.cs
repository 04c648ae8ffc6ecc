/*
 * A flag that several sources can raise: it is on while any source holds it up.
 */
using System.Collections.Generic;

public class SourceFlag
{
    public readonly HashSet<UnityEngine.Object> _sources = new HashSet<UnityEngine.Object>();

    public bool Value
    {
        get { return _sources.Count > 0; }
    }

    public void Set(bool flag, UnityEngine.Object source)
    {
        if (flag)
        {
            _sources.Add(source);
        }
        else
        {
            _sources.Remove(source);
        }
    }

    public void SetFlag(bool flag, UnityEngine.Object source)
    {
        Set(flag, source);
    }
}
