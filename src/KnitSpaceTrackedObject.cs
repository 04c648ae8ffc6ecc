/*
 * Something enemies can target in the knit space, and which enemies target it now.
 */
using System.Collections.Generic;
using UnityEngine;

public class KnitSpaceTrackedObject : MonoBehaviour
{
    public readonly HashSet<Enemy> _targetedBy = new HashSet<Enemy>();

    public void OnEnable()
    {
        KnitSpace.Instance.Register(this);
    }

    public void OnDisable()
    {
        if (KnitSpace._instance != null)
        {
            KnitSpace._instance.Unregister(this);
        }
    }

    public void Target(Enemy enemy)
    {
        _targetedBy.Add(enemy);
    }

    public void Untarget(Enemy enemy)
    {
        _targetedBy.Remove(enemy);
    }
}
