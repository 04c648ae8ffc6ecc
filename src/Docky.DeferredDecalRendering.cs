/*
 * The deferred decal renderer: the decals it draws, static ones kept ahead of moving ones.
 * SortStaticData re-sorts them after objects change between static and dynamic.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Docky
{
    public class DeferredDecalRendering
    {
        public static DeferredDecalRendering renderer = new DeferredDecalRendering();

        public List<GameObject> decals = new List<GameObject>();

        public void SortStaticData()
        {
            decals.RemoveAll(d => d == null);
            decals.Sort((a, b) => b.isStatic.CompareTo(a.isStatic));
        }
    }
}
