/*
 * Static ghost helpers: an invariant culture, one shared random generator, and the ghost kinds.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

public static class GhostUtils
{
	public static CultureInfo Culture = CultureInfo.InvariantCulture;

	public static System.Random m_rand = new System.Random();

	public enum GhostType
	{
		LevelHint,
		PersonalGhost,
		Actor,
		Temp,
		/// <summary>
		/// Kept last, so its value counts the kinds above it.
		/// </summary>
		Count
	}
}
