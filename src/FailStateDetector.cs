/*
 * Polls a list of configured conditions every 0.5 s and raises the configured UI alert once all of
 * them hold. Update runs the timer and latches the result. CheckConditions ANDs the conditions and
 * adds a two-second wait after level load. Each FailStateCondition reads player, spawner,
 * damageable or scene state according to its type. Once the alert fires, the latch stops any
 * further checks for the life of the component, and OnValidate and OnDrawGizmosSelected only check
 * and show the setup in the editor.
 */
using System;
using UnityEngine;

public class FailStateDetector : MonoBehaviour
{
	public const float CHECK_MIN_DURATION = 2f;
	public const float CHECK_INTERVAL = 0.5f;

	public FailStateCondition[] conditions;
	public PlayerUIAlertManager.AlertType alertType;

	public bool _playerHasEnteredFailState;
	public bool _playerHasMetConditions;
	public float _intervalTimer;

	public void Update()
	{
		// No checks run once the result is latched, while no alert manager exists, or during a
		// speedrun transition after the fail state was entered.
		if (_playerHasMetConditions || PlayerUIAlertManager.instance == null || (SpeedrunMenuView.showingTransition && _playerHasEnteredFailState))
		{
			return;
		}
		// The timer starts at zero, so the first check runs on the first frame. After that it runs
		// every 0.5 s, about every 30 frames at 60 frames per second.
		_intervalTimer -= Time.deltaTime;
		if (!(_intervalTimer <= 0f))
		{
			return;
		}
		_intervalTimer = 0.5f;
		if (!_playerHasMetConditions)
		{
			_playerHasMetConditions = CheckConditions();
			if (_playerHasMetConditions)
			{
				OnPlayerEnterFailState();
			}
		}
	}

	public bool CheckConditions()
	{
		// Stops at the first condition that does not hold; an empty list passes straight to the
		// time check.
		for (int i = 0; i < conditions.Length; i++)
		{
			if (!conditions[i].CheckCondition())
			{
				return false;
			}
		}
		// Conditions that already hold in the first two seconds after load don't count until the
		// level has run longer than that.
		return Time.timeSinceLevelLoad > 2f;
	}

	public void OnPlayerEnterFailState()
	{
		PlayerUIAlertManager.instance.SetAlert(alertType);
	}

	public void OnValidate()
	{
		for (int i = 0; i < conditions.Length; i++)
		{
			FailStateCondition failStateCondition = conditions[i];
			// Types that read shared player or scene state need no reference; the other types
			// assert that their reference is set.
			switch (failStateCondition.conditionType)
			{
				case FailStateCondition.ConditionType.PlayerBelowHeight:
				case FailStateCondition.ConditionType.PlayerHasNoCards:
				case FailStateCondition.ConditionType.LevelGateNotUnlocked:
					break;
				case FailStateCondition.ConditionType.EnemyIsDead:
					UnityEngine.Debug.Assert(failStateCondition.enemySpawner != null);
					break;
				case FailStateCondition.ConditionType.ObjectIsDead:
					UnityEngine.Debug.Assert(failStateCondition.objectSpawner != null);
					break;
				case FailStateCondition.ConditionType.DamageableIsDead:
					UnityEngine.Debug.Assert(failStateCondition.damageable != null);
					break;
				case FailStateCondition.ConditionType.CardCollected:
					UnityEngine.Debug.Assert(failStateCondition.cardPickup != null);
					break;
			}
		}
	}

	public void OnDrawGizmosSelected()
	{
		for (int i = 0; i < conditions.Length; i++)
		{
			FailStateCondition failStateCondition = conditions[i];
			if (failStateCondition.conditionType == FailStateCondition.ConditionType.PlayerBelowHeight)
			{
				Gizmos.color = Color.red.Alpha(0.25f);
				Vector3 p = base.transform.position;
				// A flat box marks the height threshold at this object's x and z.
				Gizmos.DrawWireCube(p.SetY(failStateCondition.belowHeightCheckY), new Vector3(0.5f, 0.25f, 0.5f));
			}
		}
	}

	[Serializable]
	public class FailStateCondition
	{
		public enum ConditionType
		{
			PlayerBelowHeight,
			PlayerHasNoCards,
			EnemyIsDead,
			ObjectIsDead,
			DamageableIsDead,
			CardCollected,
			LevelGateNotUnlocked
		}

		public ConditionType conditionType;
		public float belowHeightCheckY;
		public EnemySpawner enemySpawner;
		public ObjectSpawner objectSpawner;
		public BaseDamageable damageable;
		public CardPickupSpawner cardPickup;

		public bool TypeIsPlayerBelowHeight()
		{
			return Player.instance.GetPosition().y < belowHeightCheckY;
		}

		public bool TypeIsPlayerHasNoCards()
		{
			// Met when health reaches zero or below.
			return Player.instance.health <= 0f;
		}

		public bool TypeIsEnemyIsDead()
		{
			// Both parts are needed: an empty spawner that has not finished spawning does not
			// count as cleared.
			return enemySpawner.transform.childCount <= 0 && enemySpawner.spawnComplete;
		}

		public bool TypeIsObjectIsDead()
		{
			// The same rule applies to object spawners: no children left and at least one object
			// spawned.
			return objectSpawner.transform.childCount <= 0 && objectSpawner.HasSpawnedObject;
		}

		public bool TypeIsDamageableIsDead()
		{
			return damageable._isDead;
		}

		public bool TypeIsCardCollected()
		{
			return Player.instance.HasCollectedCard(cardPickup.spawnID);
		}

		public bool TypeIsLevelGateNotUnlocked()
		{
			return !Scene.Instance.gateUnlocked;
		}

		public bool CheckCondition()
		{
			switch (conditionType)
			{
				case ConditionType.PlayerBelowHeight:
					return TypeIsPlayerBelowHeight();
				case ConditionType.PlayerHasNoCards:
					return TypeIsPlayerHasNoCards();
				case ConditionType.EnemyIsDead:
					return TypeIsEnemyIsDead();
				case ConditionType.ObjectIsDead:
					return TypeIsObjectIsDead();
				case ConditionType.DamageableIsDead:
					return TypeIsDamageableIsDead();
				case ConditionType.CardCollected:
					return TypeIsCardCollected();
				case ConditionType.LevelGateNotUnlocked:
					return TypeIsLevelGateNotUnlocked();
				// An unknown type never counts as met, so one such condition keeps the whole list
				// from firing.
				default:
					return false;
			}
		}
	}
}
