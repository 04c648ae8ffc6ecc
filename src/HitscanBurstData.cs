/*
 * Serializable burst pattern: a local position for each shot, plus one scale applied to the whole
 * pattern.
 */
using System;
using UnityEngine;

[Serializable]
public class HitscanBurstData
{
    public Vector3[] burstLocalPositions;
    public float burstPatternScale;
}
