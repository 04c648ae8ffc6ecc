/*
 * Mimic enemy that spins in place and leaves in one of two ways. Attack spawns an airstrike that
 * follows the player's movement direction. Discard fires six projectiles at the player's position
 * and leaves weapon2 as its only weapon. Both set a shared attack cooldown and despawn the mimic
 * through the manager, and Die does the same after its sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyMimic : Enemy
{
	public enum MimicType
	{
		Discard = 0,
		Attack = 1
	}

	public static MimicType mimicType;

	public GameObject mimicAirstrikePrefab;

	public EnemyWeapon weapon;

	public EnemyWeapon weapon2;

	public Bounds hitBounds;

	/// <summary>
	/// Skips base.Die, so death is just the sound and a despawn through the manager.
	/// </summary>
	public override void Die(DamageSource damageSource = DamageSource.Unknown)
	{
		DieSFX();
		Manager.DespawnEnemy(this);
	}

	public override void EnemyUpdate()
	{
		base.EnemyUpdate();
		// The spin rate about the local forward axis is 10 times GameManager.SineTime in degrees
		// per second.
		base.transform.Rotate(Vector3.forward * (10f * GameManager.SineTime) * Time.deltaTime);
	}

	public void Attack()
	{
		GameObject obj = Instantiate(mimicAirstrikePrefab, base.transform.position, Quaternion.identity);
		obj.GetComponent<EnemyAirstrikeUFO>().Init(Enemy.Type.Mimic, global::Player.instance.GetMoveDirection());
		obj.GetComponent<EnemyAirstrikeUFO>().enabled = true;
		EnemyWeapon.StartAttackCD(0.5f);
		Manager.DespawnEnemy(this);
	}

	public void Discard()
	{
		Player singleton = global::Player.instance;
		Vector3 forward = singleton.transform.position - base.transform.position;
		// The vertical offset is dropped so the projectiles face the player horizontally, without
		// pitch.
		forward.y = 0f;
		Quaternion rotation = Quaternion.LookRotation(forward, Vector3.up);
		for (int i = 0; i < 6; i++)
		{
			EnemyProjectile enemyProjectile = (EnemyProjectile)Singleton<WeaponManager>.Instance.GetProjectile(weapon.projectileSpawner.displayTypes);
			// Each of the six projectiles is placed at the player's position raised by the mimic's
			// up vector, and it fades out and despawns when its completion callback fires.
			enemyProjectile.Setup(enemyProjectile.ProjectileType, singleton.transform.position + base.transform.up, rotation, null, weapon.projectileSpawner, 1f, false, delegate(EnemyProjectile p)
			{
				p.FadeAndDespawn();
			}, true);
			enemyProjectile.gameObject.SetActive(true);
		}
		// The weapon list is replaced rather than appended to, so weapon2 becomes the only entry.
		base.weapons = new List<EnemyWeapon>();
		base.weapons.Add(weapon2);
		EnemyWeapon.StartAttackCD(1.5f);
		Manager.DespawnEnemy(this);
	}

	public void OnDrawGizmos()
	{
	}
}
