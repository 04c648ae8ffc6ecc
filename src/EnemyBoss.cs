using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The big bad big boss of the game.

public partial class EnemyBoss : Enemy
{
	//Inherits things like aggro, class semantics from Enemy.

	public const string BOSS_NAME = "Neon Green";

	public static new string BossName
	{
		get
		{
			if (virusTakeover)
			{
				return "";
			}
			else
			{
				return BOSS_NAME;
			}
		}
	}

	public BossEncounter BossEncounter => manager as BossEncounter;

	public EnemyWaypoint[] _nodeNetwork;

	public EnemyWaypoint _bossCurrentWaypoint;

	public GameObject shieldHolder;
	public Renderer crystalFieldRenderer;

	public Material _crystalFieldMat;

	public GameObject platformHolder;
	public Renderer _platformRenderer;

	public Material _platformMat;

	public SpringFloat _platformFlashSpring;
	public SpringFloat _crystalFieldSpring;

	public Transform[] platformCardSpawnerLocations;

	public bool isInDeathBlowMode;

	public Transform deathParticlePosition;
	public Transform deathParticlePositionStanding;
	public PlayerCardData dropCardOnDeathBlow;

	public ParticleSystem crystalChargeParticles;

	public ParticleSystem telefragHitParticles;
	public EnemyBossTrail bossTrail;

	public void SetNodeNetwork(EnemyWaypoint[] nodes)
	{
		_nodeNetwork = nodes;
	}

	public override void EnemyStart()
	{
		base.EnemyStart();

		FlyToRandomWaypoint(true);
		SetShield(true, false);
		SetPlatform(true, false);

		SetCrystalField(true, true);

		lastAttackAnimationPosition = Vector3.zero;
	}

	public override void EnemyUpdate()
	{
		base.EnemyUpdate();

		if (teleportDelay > 0f)
		{
			teleportDelay -= Time.deltaTime;
			if (teleportDelay <= 0f)
			{
				FlyToRandomWaypoint();
				teleportDelay = -1;
			}
		}

		bossTrail.transform.position = transform.position;

		if (IsInState<Attacking>() && CheckState<Attacking>().deathBlowEventTime.HasValue)
		{
			const float forwardDisplacement = .77f;
			const float upwardDisplacement = 1.2f;
			var eventTime = CheckState<Attacking>().deathBlowEventTime.Value;
			var localT = (Time.time - insideTime) / eventTime;
			if (localT < .18f)
			{
				deathParticlePosition.transform.localPosition = Vector3.Lerp(new Vector3(0, upwardDisplacement, forwardDisplacement + .5f), new Vector3(0, upwardDisplacement, forwardDisplacement), localT / .18f);
			}
			else if (localT < .5f)
			{
				deathParticlePosition.transform.localPosition = Vector3.LerpUnclamped(new Vector3(0, upwardDisplacement, forwardDisplacement), new Vector3(0, upwardDisplacement, -7), (localT - .18f) / (.5f - .18f));
			}
			else
			{
				deathParticlePosition.transform.localPosition = Vector3.LerpUnclamped(new Vector3(0, upwardDisplacement, -7), new Vector3(0, upwardDisplacement, forwardDisplacement), (localT - .5f) / (1f - .5f));
			}

			var localTClamp = Mathf.Clamp01(localT);
			deathParticlePositionStanding.transform.localPosition = Vector3.LerpUnclamped(new Vector3(0, 7.9f, .1f), Vector3.zero, Easing.EaseOutCurve(localTClamp));
			if (localTClamp < 1f)
			{
				ClearTrail();
			}
		}

		propMechanicalHalo.transform.localPosition = Vector3.LerpUnclamped(new Vector3(0, 4.4f, 0), new Vector3(0, 11.4f, 0), (float)currentHealth / maxHealth);
	}

	public void ClearTrail()
	{
		bossTrail.trail.Clear();
	}

	public GameObject propMechanicalHalo;

	public float teleportDelay;

	public void FlyToRandomWaypoint(bool instantly = false)
	{
		var waypoint = GetRandomWaypoint();
		if (_bossCurrentWaypoint)
		{
			_bossCurrentWaypoint.selected = false;
		}

		if (instantly)
		{
			transform.position = waypoint.waypointPosition;
		}

		_bossCurrentWaypoint = waypoint;
		_nextWaypointPosition = waypoint.waypointPosition;
		_bossCurrentWaypoint.selected = true;
		vfx.Create("BossTeleport", transform.position + new Vector3(0, 1.5f, 0));

		if (!instantly)
		{
			vfx.Create("BossTeleportOnWaypoint", waypoint.waypointPosition + new Vector3(0, 1.8f, 0));
		}
	}

	public EnemyWaypoint GetRandomWaypoint()
	{
		var randomIndex = Random.Range(0, _nodeNetwork.Length);
		while (_nodeNetwork.Length >= 2 && _nodeNetwork[randomIndex] == _bossCurrentWaypoint)
		{
			randomIndex = Random.Range(0, _nodeNetwork.Length);
		}

		return _nodeNetwork[randomIndex];
	}

	public void SetCrystalField(bool on, bool force)
	{
		if (on == _crystalFieldSpring.TargetIsOn && !force)
		{
			return;
		}

		if (telefragHitParticles.isPlaying)
		{
			return;
		}

		if (on)
		{
			bossAnimator.UpdateMovementParameters(new Vector2(0, 0));
		}

		_crystalFieldSpring.TargetIsOn = on;
		crystalFieldRenderer.SetActiveIfDifferent(true);

		crystalChargeParticles.SetActiveIfDifferent(on);
	}

	public void SetShield(bool shieldOn, bool visible = true)
	{
		shieldHolder.SetActive(shieldOn && visible);
	}

	public bool GetShield()
	{
		return shieldHolder.activeSelf;
	}

	public void SetPlatform(bool platformOn, bool sfx)
	{
		platformHolder.SetActive(platformOn);
		_platformRenderer.material =
			platformOn
			? _platformMat
			: _crystalFieldMat;

		if (sfx)
		{
			sound.Play("BossPlatformStatus");
		}
	}

	public void FlashPlatform()
	{
		if (platformHolder.activeInHierarchy)
		{
			_platformFlashSpring.SetValue(1f);
		}
	}

	public void SpawnCards(PlayerCardData[] cards)
	{
		ClearSpawnedCards();

		for (var i = 0; i < platformCardSpawnerLocations.Length; ++i)
		{
			var loc = platformCardSpawnerLocations[i];
			var spawnedCard = CardPickup.Spawn(loc.position, cards[i], false, transform);
			spawnedCard.transform.rotation = loc.rotation;
			Destroy(spawnedCard.rb);
			spawnedCard.rb = null;
			_spawnedCards.Add(spawnedCard);
		}
	}

	public void ClearSpawnedCards() {

		foreach (var card in _spawnedCards)
		{
			card.Destroy();
		}

		_spawnedCards.Clear();
	}

	public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
	{
		return base.OnHit(hitPosition, damage, damageSource);
	}

	public override void OnTelefragEnd()
	{
		SetCrystalField(true, true);
	}

	public override void OnSetAttacking()
	{
		base.OnSetAttacking();
	}

	public override void OnSetReloading()
	{
		SpawnCards(BossEncounter.Cards);

		bossAnimator.PlayAnimation(EnemyBossAnimator.Animation.BUFF);
		SetCrystalField(false, false);

		FlyToRandomWaypoint();
		SetPlatform(true, false);
		SetShield(true);
	}

	public override void OnSetIdle()
	{
		HealthBar.gameObject.SetActive(true);

		bossAnimator.PlayAnimation(EnemyBossAnimator.Animation.IDLE);
	}

	public float timeBeforePlayHideAndSeek;
	public float _hideAndSeekTimer;
	public int _hideAndSeekLines;
	public int _hideAndSeekIndex;
	public EnemyBossAnimator bossAnimator;
	public List<CardPickup> _spawnedCards = new List<CardPickup>();

	public override IEnumerator DieAnimation()
	{
		isInDeathBlowMode = false;

		var timeScale = 1f;
		SetTimescale(timeScale);
		yield return null;
		if (CheckState<Dying>().deathType == DamageSource.Pilebunker)
		{
			while (timeScale > 0)
			{
				SetTimescale(timeScale);
				yield return null;

				timeScale -= .02f;
			}

			SetTimescale(0f);
			yield return new WaitForSecondsRealtime(3.5f);

			manager.OnEnemyAllWavesCleared();

			const float TIME_TO_ALPHA = 1.2f;
			for (float t = 0; t < TIME_TO_ALPHA; t += Time.deltaTime)
			{
				alpha = Mathf.Lerp(1, .2f, Mathf.Clamp01(t / TIME_TO_ALPHA));

				yield return null;
			}

			alpha = 0;
		}


#if UNITY_EDITOR
		if (DebugKeys._stressTest)
		{
			Destroy(gameObject);
		}
#endif
	}

	public const float DIEANIMATION_EXPLOSION_TIME = .1f;
	public const float DIEANIMATION_EXPLOSION_SPHERE_RADIUS = 2.7f;

	public override void DieFX()
	{
		if (isInDeathBlowMode)
		{
			return;
		}

		for (var i = 0; i < 32; ++i)
		{
			const float maxExplosionRadius = 3f;
			var randomPosition = UtilityMath.GetRandomPointOnSphere(transform.position, maxExplosionRadius);
			var particles = vfx.CreateAndPlay("ExplosionCannon", randomPosition, transform.rotation);
			particles.transform.forward = UtilityMath.GetDirectionFromPoints(particles.transform.position, transform.position);
			particles.transform.localScale *= Random.Range(1f, 1.5f);

			var main = particles.main;
			main.startLifetimeMultiplier = Random.Range(.3f, .65f);

			var emission = particles.emission;
			emission.rateOverTimeMultiplier = Random.Range(20, 70f);
		}

		const float ExplosionPushForce = 560f;
		const float ExplosionPushUpFactor = 360f;
		var explosionPoint = transform.position + new Vector3(0, halfHeight, 0);
		DamagePack.PushRigidbodies(rb, explosionPoint, ExplosionPushForce, DIEANIMATION_EXPLOSION_SPHERE_RADIUS, ExplosionPushUpFactor);

		StartCoroutine(UtilityCoroutines.WaitThenExecute(DIEANIMATION_EXPLOSION_TIME, () =>
		{
			sound.Play("BossExplode");

			//VFX Explosion
			vfx.ParticlesFromPrefabInstant("ExplosionCannonBig", transform.position + new Vector3(0, halfHeight, 0), transform.rotation);
		}));
	}

	public override Collider[] GetCollidersToIgnore()
	{
		return animator.GetComponentsInChildren<Collider>();
	}
}
