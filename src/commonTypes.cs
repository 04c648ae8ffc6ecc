/*
 * Shared conversions: a colour kept as whole numbers per channel (255 is full, more is HDR) to a Color.
 */
using UnityEngine;

public static class commonTypes
{
	public static Color ColorVector3IntToHDR(Vector3Int color)
	{
		return new Color(color.x / 255f, color.y / 255f, color.z / 255f, 1f);
	}
}
