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
		canJump = false;
		jumpDelayTimer = 0f;
		EnemyWaypoint enemyWaypoint = null;
		float num = float.PositiveInfinity;
		EnemyWaypoint[] array = nodeNetwork;
		foreach (EnemyWaypoint enemyWaypoint2 in array)
		{
			if (!(enemyWaypoint2 != null))
			{
				continue;
			}
			float num2 = float.PositiveInfinity;
			switch (type)
			{
			case JumpType.Aggro:
			case JumpType.Random:
				if (Vector3.Distance(currentWaypoint.transform.position, target.position) > jumpRadius)
				{
					num2 = Vector3.Distance(enemyWaypoint2.transform.position, target.position);
				}
				else
				{
					return null;
				}
				break;
			case JumpType.Defense:
				if (Vector3.Distance(currentWaypoint.transform.position, target.position) < jumpRadius / 2f)
				{
					num2 = 0f - Vector3.Distance(enemyWaypoint2.transform.position, target.position);
				}
				else
				{
					return null;
				}
				break;
			}
			if (!enemyWaypoint2.HasOccupant() && enemyWaypoint2 != currentWaypoint && num2 < num)
			{
				enemyWaypoint = enemyWaypoint2;
				num = num2;
			}
		}
		return enemyWaypoint;
	}

	public void Jump(JumpType type)
	{
		if (nodeNetwork == null || nodeNetwork.Length == 0)
		{
			return;
		}
		EnemyWaypoint enemyWaypoint = null;
		if (type == JumpType.Random)
		{
			do
			{
				EnemyWaypoint[,] enemyWaypointGraph = base.Manager.CurrentViewFrustumLevelSection.EnemyWaypointGraph;
				if (enemyWaypointGraph == null)
				{
					break;
				}
				if (enemyWaypointGraph != null)
				{
					List<EnemyWaypoint> list = new List<EnemyWaypoint>();
					int num = 0;
					while (num < enemyWaypointGraph.GetLength(0))
					{
						int num2 = 0;
						while (num2 < enemyWaypointGraph.GetLength(1))
						{
							EnemyWaypoint enemyWaypoint2 = enemyWaypointGraph[num, num2];
							if (enemyWaypoint2 != null && !enemyWaypoint2.HasOccupant())
							{
								list.Add(enemyWaypoint2);
							}
							num2++;
						}
						num++;
					}
					if (list.Count == 0)
					{
						break;
					}
					enemyWaypoint = list[Random.Range(0, list.Count)];
				}
			}
			while (enemyWaypoint == null || enemyWaypoint.HasOccupant());
		}
		else
		{
			enemyWaypoint = FindNode(type, Singleton<ShipManager>.Instance.ShipTransform);
		}
		if (enemyWaypoint != null)
		{
			currentWaypoint.LeaveNode();
			StartCoroutine(JumpRoutine(enemyWaypoint.transform.position));
			currentWaypoint = enemyWaypoint;
			GetComponentInChildren<Rigidbody>().gameObject.transform.localPosition = Vector3.zero;
		}
		else
		{
			EnemyAttackState.rotatingTurret = false;
			ReloadState state = new ReloadState(HealthState.Healthy, null, null);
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
			float num = totalTime / jumpTime;
			float num2 = Vector3.Distance(pos, landingPos);
			_height = num2 * jumpCurve.Evaluate(num);
			Vector3 b = base.transform.position - base.transform.up * _height;
			Vector3 b2 = (landingPos - pos) * num + pos;
			Vector3 position = Vector3.Lerp(pos, b, num) + (b2 - base.transform.position);
			base.transform.position = position;
			base.transform.rotation = rotation;
			yield return null;
		}
		base.transform.position = landingPos;
		Quaternion quaternion = rotation;
		while (cardPickupFallTime > 0f)
		{
			cardPickupFallTime -= Time.deltaTime;
			quaternion = Quaternion.RotateTowards(quaternion, Quaternion.Euler(90f, base.transform.rotation.eulerAngles.y, base.transform.rotation.eulerAngles.z), 720f * Time.deltaTime);
			base.transform.rotation = quaternion;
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
		cardPickupFallTime = 0.2f;
		base.DropCard(autoPickup);
	}
}
