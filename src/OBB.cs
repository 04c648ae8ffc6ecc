/*
 * An oriented bounding box: a region given by its centre, size and rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class OBB
{
	public Vector3 center;
	public Vector3 size;
	public Quaternion rotation = Quaternion.identity;
}
