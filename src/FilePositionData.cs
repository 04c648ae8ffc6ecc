/*
 * A saved player position in a named backlog: name, position and rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class FilePositionData
{
    public string name;
    public Vector3 position;
    public Quaternion rotation;
}
