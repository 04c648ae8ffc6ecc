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

	// The box a region transform marks out: its position, scale and rotation.
	public static OBB FromTransform(Transform t)
	{
		return new OBB { center = t.position, size = t.lossyScale, rotation = t.rotation };
	}

	public bool Contains(Vector3 point)
	{
		Vector3 local = Quaternion.Inverse(rotation) * (point - center);
		return Mathf.Abs(local.x) <= size.x * 0.5f && Mathf.Abs(local.y) <= size.y * 0.5f && Mathf.Abs(local.z) <= size.z * 0.5f;
	}
}
