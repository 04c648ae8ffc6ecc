/*
 * Keeps every enabled TargetPoint in a static list and answers whether a point can be seen from a
 * position. Static points cache their collider's largest bounds axis and bounds centre once in
 * Start. IsViewable then raycasts against enemy and ground layers into a shared buffer and accepts
 * only when the nearest hit is this transform; points without a cached centre raycast their own
 * collider alone. IsOver and AngleEdge compare the angle to points half a unit either side of the
 * centre with half the angle the cached size subtends. The static constructor creates the list,
 * buffer and mask before any instance enables.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class TargetPoint : MonoBehaviour
{
	/// <summary>
	/// Filled by OnEnable and emptied by OnDisable, so it holds only currently enabled points.
	/// </summary>
	public static List<TargetPoint> _targets;

	public Collider _collider;

	public BaseDamageable _damageable;

	public bool _inView;

	public int _lastFrameViewCheck;

	public bool _isStatic;

	public bool isStatic;

	public bool _hasCachedExtents;

	public float _cachedExtents;

	public bool _hasCachedCenter;

	public Vector3 _cachedCenter;

	public bool DEDBUG;

	/// <summary>
	/// Shared by every instance's IsViewable. It has 16 slots, so at most 16 hits are reported per
	/// cast.
	/// </summary>
	public static RaycastHit[] _raycasts;

	public static int _mask;

	public const float MaxDist = 500f;

	public bool isDisabled;

	public bool isHumanoid;

	public EnemyType agent;

	public Vector3 position
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return base.transform.position;
		}
	}

	public static List<TargetPoint> Targets
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return TargetPoint._targets;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public BaseDamageable GetBaseDamageable()
	{
		return this._damageable;
	}

	public bool InView
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._inView;
		}
	}

	public int LastFrameViewed
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._lastFrameViewCheck;
		}
	}

	public bool IsStatic
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._isStatic;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this._isStatic = value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
		TargetPoint._targets.Add(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDisable()
	{
		TargetPoint._targets.Remove(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		if (this.IsStatic)
		{
			this._hasCachedExtents = true;
			// Size and centre are read only once, so a static point is treated as fixed. Later
			// movement of its collider is not seen by Extents, Center or IsViewable.
			this._cachedExtents = Mathf.Max(this._collider.bounds.size.x, Mathf.Max(this._collider.bounds.size.y, this._collider.bounds.size.z));
			this._hasCachedCenter = true;
			this._cachedCenter = this._collider.bounds.center;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsViewable(Vector3 origin)
	{
		// A point whose largest bounds axis is about zero is never viewable. When nothing is
		// cached and there is no collider, this test is skipped so the missing-collider branch
		// below can log it.
		if ((this._hasCachedExtents || this._collider != null) && Mathf.Approximately(0f, this.Extents))
		{
			this._inView = false;
			return false;
		}
		this._inView = false;
		if (this._hasCachedCenter)
		{
			float distance = Vector3.Distance(origin, this._cachedCenter);
			// The direction's length (distance plus 0.25) does not limit the cast. The 500 cap
			// does, so hits beyond the centre are collected too.
			Vector3 rayDirection = (this._cachedCenter - origin).normalized * (distance + 0.25f);
			int hitCount = Physics.RaycastNonAlloc(origin, rayDirection, TargetPoint._raycasts, 500f, TargetPoint._mask);
			if (hitCount > 0)
			{
				// RaycastNonAlloc returns hits in no set order, so the nearest is picked by
				// distance. The point is in view only when that nearest hit is this transform
				// itself.
				TargetPoint.PopClosestHits(hitCount, TargetPoint._raycasts, out var first, out var _);
				this._inView = first.transform == this.transform;
				Debug.DrawLine(origin, first.point, this._inView ? Color.cyan : Color.red, 1f);
			}
			else
			{
				this._inView = false;
			}
		}
		else if (this._collider == null)
		{
			Debug.LogError("TargetPoint, " + this.name + ", has no collider. Marking not-viewable");
			this._inView = false;
		}
		else
		{
			Vector3 direction = this._collider.bounds.center - origin;
			// The ray starts 0.1 behind the origin and runs 5.001 past the centre.
			// Collider.Raycast tests only this collider, so other geometry cannot block the view
			// on this path.
			this._inView = this._collider.Raycast(new Ray(origin - direction.normalized * 0.1f, direction), out var hitInfo, direction.magnitude + 5.001f);
			Debug.DrawLine(origin, hitInfo.point, this._inView ? Color.cyan : Color.red, 1f);
		}
		return this._inView;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void PopClosestHits(int count, RaycastHit[] hits, out RaycastHit first, out RaycastHit second)
	{
		// Both outputs start as the first entry, and the array is left unchanged. Distances 5, 2,
		// 3 give first 2 and second 3. With a single hit, second equals first. Count must be at
		// least 1.
		first = hits[0];
		second = hits[0];
		for (int i = 0; i < count; i++)
		{
			if (hits[i].distance < first.distance)
			{
				second = first;
				first = hits[i];
			}
			else if (hits[i].distance < second.distance)
			{
				second = hits[i];
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsOver(Vector3 origin, Vector3 dir)
	{
		// Only points with both a cached size and a cached centre can report true.
		if (!this._hasCachedExtents || !this._hasCachedCenter)
		{
			return false;
		}
		Vector3 cachedCenter = this._cachedCenter;
		float edgeAngle = this.AngleEdge(Vector3.Distance(cachedCenter, origin));
		Vector3 toCenter = (cachedCenter - origin).normalized;
		// The side vector is horizontal and perpendicular to the line of sight, and the two edge
		// points lie 0.5 either side of the centre.
		Vector3 side = Vector3.Cross(Vector3.up, toCenter).normalized;
		Vector3 leftEdge = cachedCenter + side * 0.5f;
		Vector3 toLeftEdge = (leftEdge - origin).normalized;
		Vector3 rightEdge = cachedCenter - side * 0.5f;
		Vector3 toRightEdge = (rightEdge - origin).normalized;
		// Each edge sits at atan(0.5/distance), while a cached AngleEdge is
		// atan(extents/(2·distance)), so the result is true once extents reach 1. At distance 10
		// the edges are about 2.86°: extents 2 gives 5.71° (true), extents 0.8 gives 2.29°
		// (false).
		if (Vector3.Angle(toCenter, toLeftEdge) <= edgeAngle || Vector3.Angle(toCenter, toRightEdge) <= edgeAngle)
		{
			return true;
		}
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public float AngleEdge(float distance)
	{
		if (this._hasCachedExtents)
		{
			// Half the angle that the point's size subtends at this distance. Points without a
			// cached size use a size of 1.
			return Mathf.Rad2Deg * Mathf.Atan(this._cachedExtents / (2f * distance));
		}
		return Mathf.Rad2Deg * Mathf.Atan(0.5f / distance);
	}

	public float Extents
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (this._hasCachedExtents)
			{
				return this._cachedExtents;
			}
			// Without a cache, this is recomputed from the collider on every call and needs the
			// collider to exist.
			return Mathf.Max(this._collider.bounds.size.x, Mathf.Max(this._collider.bounds.size.y, this._collider.bounds.size.z));
		}
	}

	public Vector3 Center
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (this._hasCachedCenter)
			{
				return this._cachedCenter;
			}
			return this._collider.bounds.center;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static TargetPoint()
	{
		// The static constructor runs before any instance's OnEnable adds to the list.
		TargetPoint._targets = new List<TargetPoint>();
		TargetPoint._raycasts = new RaycastHit[16];
		TargetPoint._mask = LayerMask.GetMask(LayerMasks.ENEMY, LayerMasks.GROUND);
	}
}
