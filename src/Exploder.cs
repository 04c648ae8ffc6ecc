/*
 * Central spawner for hit, explosion, spawn and enemy-state effects. Most methods take a template
 * field, get a copy from the pool through SpawnParticlePoolable at the given point, and keep its
 * world scale. Some also add a screen-shake impulse and call TimeStun. Fields typed as
 * ParticleSystem are either moved and replayed in place or instantiated through
 * InstantiateAsPooled. GetParticlePoolable maps the pooled-type enum back to the template fields,
 * so PrewarmParticlePool can fill a pool ahead of time.
 */
using Assets.UI;
using UnityEngine;

public class Exploder : MonoBehaviour
{
	public ParticlePoolable smokeParticles;
	public ParticlePoolable sparkParticles;
	public ParticlePoolable hitRingParticles;
	public ParticlePoolable specialHitParticles;
	public ParticlePoolable bulletImpactParticles;
	public ParticlePoolable landingParticles;
	public ParticlePoolable liftoffParticles;
	public ParticlePoolable explosionParticles;
	public ParticlePoolable explosionFireParticles;
	public ParticlePoolable explosionTripwireParticles;
	public ParticlePoolable explosionRocketParticles;
	public ParticlePoolable lightBeamDeathParticles;
	public ParticlePoolable specialGroundImpactParticles;
	public ParticlePoolable characterTeleportParticles;
	public ParticlePoolable popParticles;
	public ParticlePoolable spawnParticles;
	public ParticlePoolable spawnIntroParticles;
	public ParticlePoolable demonDieParticles;
	public ParticleSystem telefragTargetParticles;
	public ParticleSystem attackRingParticles;
	public ParticlePoolable raptureParticles;
	public ParticlePoolable shockerParticles;
	public ParticleSystem forcefieldEscapeParticles;
	public ParticleSystem forcefieldEscapeParticlesDust;
	public ParticlePoolable bulletParryParticles;
	public ParticleSystem alertParticles;
	public ParticleSystem attackParticles;
	public ParticleSystem idleParticles;
	public ParticleSystem reloadParticles;
	public ParticleSystem stunParticles;
	public ParticleSystem dieIconParticles;

	public Vector2 sparkParticlesSmallAmount;
	public Vector2 sparkParticlesMediumAmount;
	public float minPlayerDistForTimeStun;

	public void Start()
	{
	}

	// Fills the type's pool with count switched-off copies, so the effects spawn without instantiating.
	public void PrewarmParticlePool(ExploderPooledParticleType type, int count)
	{
		// An unassigned field, or a value with no case, gives null, and then nothing is spawned.
		ParticlePoolable template = GetParticlePoolable(type);
		if (template == null)
		{
			return;
		}
		// A count of zero spawns nothing; a negative count makes the array allocation throw.
		var copies = new ParticlePoolable[count];
		for (int i = 0; i < count; i++)
		{
			copies[i] = SpawnParticlePoolable(template.gameObject, base.transform.position);
		}
		// Every copy is spawned at this object's position before any is switched off, so each
		// spawn call runs while the earlier copies are still active. With count 3, three spawns
		// happen first and then three deactivations.
		foreach (ParticlePoolable copy in copies)
		{
			copy.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike the pooled effects, this moves one shared system and replays it, so a new call
	/// restarts it at the new point.
	/// </summary>
	public void ForcefieldEscapeParticles(Vector3 pos, Vector3 forward)
	{
		this.forcefieldEscapeParticles.transform.position = pos;
		this.forcefieldEscapeParticles.transform.forward = forward;
		this.forcefieldEscapeParticles.Play();
	}

	/// <summary>
	/// The dust layer is also a single shared system, pointed along the given forward direction.
	/// </summary>
	public void ForcefieldEscapeParticlesDust(Vector3 pos, Vector3 forward)
	{
		this.forcefieldEscapeParticlesDust.transform.position = pos;
		this.forcefieldEscapeParticlesDust.transform.forward = forward;
		this.forcefieldEscapeParticlesDust.Play();
	}

	public void Explode(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(explosionParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
		// Plain explosions shake at 0.5; the bomb, rocket and fire variants use 0.25, rapture uses
		// 0.75, and the tripwire uses no shake.
		ScreenShake.instance.SetImpulseAtPosition(pos, 0.5f);
		TimeStun();
	}

	public void ExplodeBomb(Vector3 pos, float scale)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(explosionParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
		// The scale argument only counts in the hub view: with scale 2 there the effect is (2, 2,
		// 2), and in any other view it stays at one.
		particlePoolable.transform.localScale = ((ViewController.instance.currentView.viewType != ViewType.Hub) ? Vector3.one : (Vector3.one * scale));
		ScreenShake.instance.SetImpulseAtPosition(pos, 0.25f);
		TimeStun();
	}

	public void ExplodeRocket(Vector3 pos, float scale)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(explosionRocketParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
		ScreenShake.instance.SetImpulseAtPosition(pos, 0.25f);
		TimeStun();
	}

	public void ExplodeFire(Vector3 pos, float scale)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(explosionFireParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
		ScreenShake.instance.SetImpulseAtPosition(pos, 0.25f);
		TimeStun();
	}

	public void ExplodeTripwire(Vector3 pos, float scale)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(explosionTripwireParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
		TimeStun();
	}

	public void Rapture(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(raptureParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
		ScreenShake.instance.SetImpulseAtPosition(pos, 0.75f);
		TimeStun();
	}

	public void TelefragTarget(Vector3 pos, float scale)
	{
		// The telefrag and attack-ring systems are instantiated as pooled copies rather than moved
		// like the shared systems.
		ParticleSystem particleSystem = telefragTargetParticles.InstantiateAsPooled(pos, Quaternion.identity);
		// Size grows linearly from 0.8 at scale 0; scale 1 gives 0.8 × 1.5 = 1.2 on each axis.
		particleSystem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f) * (1f + scale * 0.5f);
		particleSystem.RetainScaleInWorldSpace();
	}

	public void CharacterTeleport(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(characterTeleportParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public void Screenshake()
	{
		// Shakes at this object's own position, not at an effect's position.
		ScreenShake.instance.SetImpulseAtPosition(base.transform.position, 0.25f);
	}

	public void TimeStun()
	{
	}

	public void SparkSmall(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(sparkParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public void Spark(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(sparkParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public void BulletParry(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(bulletParryParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public void AttackRing(Vector3 pos)
	{
		// The landing sound plays in 3D at the ring's position through the effects mixer.
		AudioController.instance.PlaySound3D(AudioLibrarySO.instance.Get("EnemyAttackLand"), MusicMixerType.Fx, pos);
		ParticleSystem particleSystem = attackRingParticles.InstantiateAsPooled(pos, Quaternion.identity);
		particleSystem.RetainScaleInWorldSpace();
	}

	public void SpecialHit(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(specialHitParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public void LightBeamDeath(Vector3 pos, Quaternion rotation)
	{
		// Spawned with the caller's rotation; world scale is not retained for this effect.
		ParticlePoolable particlePoolable = SpawnParticlePoolable(lightBeamDeathParticles.gameObject, pos, rotation);
		ScreenShake.instance.SetImpulseAtPosition(pos, 0.25f);
	}

	public void SpecialGroundImpact(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(specialGroundImpactParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public void SpawnIntro(Vector3 pos, float lifetime)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(spawnIntroParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
		// The caller's lifetime is passed to the copy after it spawns.
		particlePoolable.SetLifetime(lifetime);
	}

	public void Spawn(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(spawnParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public void AIStateChange(Enemy.State state, Vector3 pos)
	{
		// Enemies more than 30 units from the player get no state icon.
		if (Vector3.Distance(pos, Player.instance.GetPosition()) > 30f)
		{
			return;
		}
		// Alerted, Attacking and Stunned each pick their own system; every other state, Idle and
		// Die included, falls back to the idle system.
		ParticleSystem particleSystem = ((state == Enemy.State.Alerted) ? alertParticles : ((state == Enemy.State.Attacking) ? attackParticles : ((state == Enemy.State.Stunned) ? stunParticles : idleParticles)));
		// A state whose system field is unassigned is skipped.
		if (particleSystem == null)
		{
			return;
		}
		particleSystem.transform.position = pos;
		particleSystem.RetainScaleInWorldSpace();
		// Idle and Die only stop the shared system; other states stop it first, so Play restarts
		// it from the beginning.
		if (state == Enemy.State.Idle || state == Enemy.State.Die)
		{
			particleSystem.Stop();
		}
		else
		{
			particleSystem.Stop();
			particleSystem.Play();
		}
	}

	public void EnemyDieIcon(Vector3 pos)
	{
		// One shared icon system is moved and replayed for each death.
		dieIconParticles.transform.position = pos;
		dieIconParticles.Play();
	}

	public void BulletImpact(Vector3 normal, Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(bulletImpactParticles.gameObject, pos);
		// Aligns the effect's up axis with the surface normal; this copy does not retain world
		// scale.
		particlePoolable.transform.up = normal;
	}

	public void Landing(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(landingParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public void BalloonPop(Vector3 pos)
	{
		// The pop effect is spawned without keeping world scale.
		SpawnParticlePoolable(popParticles.gameObject, pos);
	}

	public void Liftoff(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(liftoffParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public void DemonDie(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(demonDieParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public void ShockerParticles(Vector3 pos)
	{
		ParticlePoolable particlePoolable = SpawnParticlePoolable(shockerParticles.gameObject, pos);
		particlePoolable.RetainScaleInWorldSpace();
	}

	public ParticlePoolable SpawnParticlePoolable(GameObject template, Vector3 position, Quaternion rotation)
	{
		// All pooled spawns in this class, prewarming included, go through this PoolFactory call.
		return PoolFactory.SpawnOrGetAvailable<ParticlePoolable>(template, position, rotation);
	}

	public ParticlePoolable SpawnParticlePoolable(GameObject template, Vector3 position)
	{
		// Defaults to no rotation.
		return SpawnParticlePoolable(template, position, Quaternion.identity);
	}

	// The effect template of a pooled type.
	public ParticlePoolable GetParticlePoolable(ExploderPooledParticleType type)
	{
		// In this class the Smoke and HitRing templates have no spawn method of their own and are
		// reached only through this mapping.
		switch (type)
		{
			case ExploderPooledParticleType.Smoke: return smokeParticles;
			case ExploderPooledParticleType.Spark: return sparkParticles;
			case ExploderPooledParticleType.HitRing: return hitRingParticles;
			case ExploderPooledParticleType.SpecialHit: return specialHitParticles;
			case ExploderPooledParticleType.BulletImpact: return bulletImpactParticles;
			case ExploderPooledParticleType.Landing: return landingParticles;
			case ExploderPooledParticleType.LiftOff: return liftoffParticles;
			case ExploderPooledParticleType.Explosion: return explosionParticles;
			case ExploderPooledParticleType.ExplosionFire: return explosionFireParticles;
			case ExploderPooledParticleType.ExplosionTripwire: return explosionTripwireParticles;
			case ExploderPooledParticleType.ExplosionRocket: return explosionRocketParticles;
			case ExploderPooledParticleType.LightBeamDeath: return lightBeamDeathParticles;
			case ExploderPooledParticleType.SpecialGroundImpact: return specialGroundImpactParticles;
			case ExploderPooledParticleType.CharacterTeleport: return characterTeleportParticles;
			case ExploderPooledParticleType.Pop: return popParticles;
			case ExploderPooledParticleType.Spawn: return spawnParticles;
			case ExploderPooledParticleType.SpawnIntro: return spawnIntroParticles;
			case ExploderPooledParticleType.DemonDie: return demonDieParticles;
			case ExploderPooledParticleType.Rapture: return raptureParticles;
			case ExploderPooledParticleType.Shocker: return shockerParticles;
			case ExploderPooledParticleType.BulletParry: return bulletParryParticles;
		}
		// Reached for any enum value without a case, such as a cast integer.
		return null;
	}

	public enum ExploderPooledParticleType
	{
		Smoke,
		Spark,
		HitRing,
		SpecialHit,
		BulletImpact,
		Landing,
		LiftOff,
		Explosion,
		ExplosionFire,
		ExplosionTripwire,
		ExplosionRocket,
		LightBeamDeath,
		SpecialGroundImpact,
		CharacterTeleport,
		Pop,
		Spawn,
		SpawnIntro,
		DemonDie,
		Rapture,
		Shocker,
		BulletParry
	}
}
