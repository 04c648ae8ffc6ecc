/*
 * Holds floors, an end position, a speed and timer, cached positions and audio loop state, and a
 * comparer that orders floors by height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DFlattener : MonoBehaviour
{
    public List<Transform> floors;
    public Transform endPosition;
    public Breakable[] m_orderedFloors;

    public Vector3[] m_cachedPositions;

    public float speed = 1.0f;

    public float m_timer = 0;

    public Vector3 m_startPos;
    public Vector3 m_endPos;

    public bool m_wasPlayerAlive;

    public ClockStone.AudioObject m_loop;
    public bool m_stoppedAudio;

	/// <summary>
	/// Treats each item as a Component and compares world y; an item that isn't a Component throws
	/// InvalidCastException.
	/// </summary>
	public class HeightSorter : IComparer
	{
		// Orders floors from the lowest up.
		public int Compare(object x, object y)
		{
			return ((Component)x).transform.position.y.CompareTo(((Component)y).transform.position.y);
		}
	}
}
