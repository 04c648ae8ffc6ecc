/*
 * Ground enemy that hops between waypoint nodes. FixedUpdate keeps the rigidbody frozen until the
 * enemy has a state and spawning is allowed. After that it triggers a jump once jumpTimer passes
 * jumpTime, and otherwise runs the base fixed update. Jump picks a destination, either a random
 * free node from the level section's waypoint grid or a node scored by FindNode against the ship.
 * It then hands the movement to JumpRoutine, and when no node is found it falls back to reloading.
 * DropCard arms a short tip-over that JumpRoutine plays after landing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyJumper : Enemy
{
	public enum JumpType
	{
		Aggro = 0,
		Defense = 1,
		Random = 2
	}

	/// <summary>
	/// Always reports non-static whatever is assigned; the setter still forwards the value to the
	/// base.
	/// </summary>
	public override bool IsStatic
	{
		get
		{
			return false;
		}
		set
		{
			base.IsStatic = value;
		}
	}

	[Header("Jumper")]
	public float jumpRadius;

	public float jumpHeight;

	public float jumpTime;

	public float jumpTimer;

	public float jumpDelayTime;

	public float jumpDelayTimer;

	public bool canJump;

	public AnimationCurve jumpCurve;

	public EnemyWaypoint[] nodeNetwork;

	public EnemyWaypoint currentWaypoint;

	public float _height;

	public float cardPickupFallTime;

	public override void EnemyStart()
	{
	}

	public void SetNodeNetwork(EnemyWaypoint[] nodes)
	{
		nodeNetwork = nodes;
		if (nodes != null && nodes.Length > 0)
		{
			currentWaypoint = nodes[0];
		}
	}

	public override void OnSetReloading()
	{
		EnemyWeapon.AUTOTARGET_HOVER_TURRET_ENABLED = false;
		ReloadStateJumper state = new ReloadStateJumper(HealthState.Healthy, null, null);
	}

	public override void OnSetAttacking()
	{
		EnemyWeapon.AUTOTARGET_HOVER_TURRET_ENABLED = true;
		AttackStateJumper state = new AttackStateJumper(HealthState.Healthy);
	}

	public void FixedUpdate()
	{
		jumpTimer += Time.fixedDeltaTime;
		jumpDelayTimer += Time.fixedDeltaTime;
		if (currentState != null && EnemyLoader.Singleton.canSpawn)
		{
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			// The int overload of Random.Range excludes its upper bound, so with three enum values
			// this picks only Aggro (0) or Defense (1).
			if (canJump && jumpTimer > jumpTime)
			{
				jumpTimer = 0f;
				Jump((JumpType)Random.Range(0, System.Enum.GetValues(typeof(JumpType)).Length - 1));
			}
			else
			{
				base.EnemyFixedUpdate();
			}
		}
		else
		{
			GetComponent<Rigidbody>().isKinematic = true;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
	}

	public EnemyWaypoint FindNode(JumpType type, Transform target)
	{
		// The jump gate and delay timer are reset on every call, even when the search below
		// returns null.
		canJump = false;
		jumpDelayTimer = 0f;
		EnemyWaypoint bestNode = null;
		float bestScore = float.PositiveInfinity;
		foreach (EnemyWaypoint node in nodeNetwork)
		{
			if (!(node != null))
			{
				continue;
			}
			float score = float.PositiveInfinity;
			switch (type)
			{
			case JumpType.Aggro:
			case JumpType.Random:
				// Aggro only moves when the current node is farther than jumpRadius from the
				// target. The lowest score wins, so it picks the node nearest the target. With
				// jumpRadius 10, a current distance of 12 qualifies; 8 makes the method return
				// null at once.
				if (Vector3.Distance(currentWaypoint.transform.position, target.position) > jumpRadius)
				{
					score = Vector3.Distance(node.transform.position, target.position);
				}
				else
				{
					return null;
				}
				break;
			case JumpType.Defense:
				// Defense only moves when the target is within half of jumpRadius. Negating the
				// distance makes the farthest node win. With jumpRadius 10, a distance of 4
				// qualifies and 6 returns null.
				if (Vector3.Distance(currentWaypoint.transform.position, target.position) < jumpRadius / 2f)
				{
					score = 0f - Vector3.Distance(node.transform.position, target.position);
				}
				else
				{
					return null;
				}
				break;
			}
			// Occupied nodes and the node already stood on are never chosen.
			if (!node.HasOccupant() && node != currentWaypoint && score < bestScore)
			{
				bestNode = node;
				bestScore = score;
			}
		}
		return bestNode;
	}

	public void Jump(JumpType type)
	{
		if (nodeNetwork == null || nodeNetwork.Length == 0)
		{
			return;
		}
		EnemyWaypoint destination = null;
		if (type == JumpType.Random)
		{
			do
			{
				// The Random path ignores nodeNetwork and samples every unoccupied cell of the
				// current section's 2D waypoint grid. It stops with no destination if there is no
				// grid or no free cell.
				EnemyWaypoint[,] enemyWaypointGraph = base.Manager.CurrentViewFrustumLevelSection.EnemyWaypointGraph;
				if (enemyWaypointGraph == null)
				{
					break;
				}
				if (enemyWaypointGraph != null)
				{
					List<EnemyWaypoint> freeNodes = new List<EnemyWaypoint>();
					int row = 0;
					while (row < enemyWaypointGraph.GetLength(0))
					{
						int column = 0;
						while (column < enemyWaypointGraph.GetLength(1))
						{
							EnemyWaypoint node = enemyWaypointGraph[row, column];
							if (node != null && !node.HasOccupant())
							{
								freeNodes.Add(node);
							}
							column++;
						}
						row++;
					}
					if (freeNodes.Count == 0)
					{
						break;
					}
					// Each candidate is unoccupied when listed, so a uniform pick out of them ends
					// the loop.
					destination = freeNodes[Random.Range(0, freeNodes.Count)];
				}
			}
			while (destination == null || destination.HasOccupant());
		}
		else
		{
			destination = FindNode(type, Singleton<ShipManager>.Instance.ShipTransform);
		}
		if (destination != null)
		{
			// The old node is released before currentWaypoint moves on, so the node this enemy
			// jumped from is free for others.
			currentWaypoint.LeaveNode();
			StartCoroutine(JumpRoutine(destination.transform.position));
			currentWaypoint = destination;
			// The child rigidbody object is snapped back to the root so the jump moves the whole
			// enemy from a consistent origin.
			GetComponentInChildren<Rigidbody>().gameObject.transform.localPosition = Vector3.zero;
		}
		else
		{
			// Having no destination ends the turret rotation and puts the enemy into the Reloading
			// state.
			EnemyAttackState.rotatingTurret = false;
			ReloadState state = new ReloadState(HealthState.Healthy, null, null);
			SetState(State.Reloading);
		}
	}

	public IEnumerator JumpRoutine(Vector3 landingPos)
	{
		Vector3 pos = base.transform.position;
		Quaternion rotation = base.transform.rotation;
		float totalTime = 0f;
		while (totalTime < jumpTime)
		{
			totalTime += Time.deltaTime;
			// Progress runs from 0 to 1 over jumpTime. The arc height is the straight-line jump
			// distance times the curve value, so a 6-unit jump at a curve value of 0.5 is 3 units
			// high.
			float progress = totalTime / jumpTime;
			float jumpDistance = Vector3.Distance(pos, landingPos);
			_height = jumpDistance * jumpCurve.Evaluate(progress);
			Vector3 loweredPosition = base.transform.position - base.transform.up * _height;
			Vector3 straightLinePosition = (landingPos - pos) * progress + pos;
			Vector3 position = Vector3.Lerp(pos, loweredPosition, progress) + (straightLinePosition - base.transform.position);
			base.transform.position = position;
			// Rotation is held at its starting value for the whole jump.
			base.transform.rotation = rotation;
			yield return null;
		}
		// The final position is snapped to the landing point, so frame-time drift does not leave
		// the enemy short.
		base.transform.position = landingPos;
		Quaternion fallRotation = rotation;
		// Runs only after DropCard has set a fall time. It tips the body toward 90 degrees of
		// pitch at 720 degrees per second, so 0.2 s is enough to reach it, and it counts the time
		// down to zero so it plays once per drop.
		while (cardPickupFallTime > 0f)
		{
			cardPickupFallTime -= Time.deltaTime;
			fallRotation = Quaternion.RotateTowards(fallRotation, Quaternion.Euler(90f, base.transform.rotation.eulerAngles.y, base.transform.rotation.eulerAngles.z), 720f * Time.deltaTime);
			base.transform.rotation = fallRotation;
			yield return null;
		}
		base.transform.up = Vector3.forward;
	}

	public override void DrawGizmosSelected()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, jumpRadius);
	}

	public override void DropCard(bool autoPickup = false)
	{
		// Arms the tip-over that JumpRoutine plays after its next landing.
		cardPickupFallTime = 0.2f;
		base.DropCard(autoPickup);
	}
}
