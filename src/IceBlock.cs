/*
 * Ice block linked to an enemy that moves between hidden, frozen, melted and broken. While frozen,
 * OnUpdate counts a melt timer up to its maximum and switches to melted; while melted, it counts
 * the same timer back down to zero and hides the block. SetState applies the model, collider and
 * enemy side effects of each state. The break callback set by SetupEnemy clears the enemy's link
 * when the block hides or breaks.
 */
using UnityEngine;

public class IceBlock : Breakable
{
	public enum IceBlockState
	{
		Hidden,
		Frozen,
		Melted,
		Broken
	}

	public Transform iceModelHolder;
	public Transform iceModelTransform;
	public Collider _collider;
	public Collider _c;
	public Transform TextNode;
	public float _blockSize;
	public System.Action _onBreakAction;
	public System.Action _onMeltAction;
	public const int ICE_BREAK_DAMAGE = 999;
	public const int BOMB_DAMAGE = 100;
	public float _meltTimerMax;
	public float _meltTimer;
	public bool _setup;
	public IceBlockState _currentState;

	public void Start()
	{
		Setup();
		SetState(IceBlockState.Hidden, force: true);
	}

	public override void Setup()
	{
		// The flag makes Setup run once, so the base setup is not repeated if Setup is called
		// again.
		if (!_setup)
		{
			base.Setup();
			SetState(IceBlockState.Hidden, force: true);
			_setup = true;
		}
	}

	public void SetupEnemy(Enemy myEnemy)
	{
		// Both callbacks only clear the enemy's link to this block and skip an enemy that is
		// already destroyed.
		_onBreakAction = delegate
		{
			if (myEnemy != null)
			{
				myEnemy.leftIceBlock = null;
			}
		};
		_onMeltAction = delegate
		{
			if (myEnemy != null)
			{
				myEnemy.leftIceBlock = null;
			}
		};
	}

	public override void OnUpdate(float deltaTime)
	{
		switch (_currentState)
		{
			case IceBlockState.Frozen:
				_meltTimer += deltaTime;
				// With a maximum of 3, the block stays frozen about 3 s and then melted about as
				// long, since the countdown starts where the count-up stopped.
				if (_meltTimer >= _meltTimerMax)
				{
					SetState(IceBlockState.Melted, force: false);
				}
				break;
			case IceBlockState.Melted:
				_meltTimer -= deltaTime;
				if (_meltTimer <= 0f)
				{
					SetState(IceBlockState.Hidden, force: false);
				}
				break;
		}
	}

	public void SetState(IceBlockState s, bool force)
	{
		// The force flag lets callers re-apply the current state, as Start and Setup do for
		// Hidden.
		if (s == _currentState && !force)
		{
			return;
		}
		switch (s)
		{
			case IceBlockState.Hidden:
				_currentState = IceBlockState.Hidden;
				iceModelHolder.gameObject.SetActive(value: false);
				iceModelTransform.localPosition = Vector3.zero;
				// Entering Frozen or Melted switches _c off, so hiding after either of those
				// states plays the break sound and shake.
				if (!_c.enabled)
				{
					AudioController.instance.PlaySound2D(AudioLibrarySO.instance.Get("IceBlockBreak"), MusicMixerType.Fx, new AudioSettings(0.75f));
					ScreenShake.instance.SetImpulseAtPosition(base.transform.position, 0.25f);
					_collider.enabled = false;
				}
				_onBreakAction?.Invoke();
				break;
			case IceBlockState.Frozen:
				_currentState = IceBlockState.Frozen;
				iceModelHolder.gameObject.SetActive(value: true);
				iceModelHolder.transform.localScale = Vector3.one;
				// The full-height block is lifted by half its size. With size 2 it sits at y 1,
				// and the melted half-height model sits at y 0.5.
				iceModelTransform.localPosition = new Vector3(0f, _blockSize / 2f, 0f);
				_c.enabled = false;
				_collider.enabled = true;
				// Freezing clears every live enemy's ice-block-explosion flag and ends its dash.
				foreach (Enemy item in EnemyManager.instance.enemies)
				{
					if (item != null)
					{
						item.SetIsEnemyInAnyIceBlockExplosion(value: false);
						item.OnStopDash();
					}
				}
				break;
			case IceBlockState.Melted:
				_currentState = IceBlockState.Melted;
				iceModelHolder.transform.localScale = new Vector3(1f, 0.5f, 1f);
				iceModelHolder.gameObject.SetActive(value: true);
				iceModelTransform.localPosition = new Vector3(0f, _blockSize / 4f, 0f);
				_c.enabled = false;
				_collider.enabled = false;
				break;
			case IceBlockState.Broken:
				// Broken (Die): the block is gone at once and lets go of its enemy
				_currentState = IceBlockState.Broken;
				iceModelHolder.gameObject.SetActive(value: false);
				_collider.enabled = false;
				_onBreakAction?.Invoke();
				break;
		}
	}

	public override void OnHitBomb(Vector3 direction, int damage)
	{
		// Bombs only break a frozen block; the damage value is not read.
		if (_currentState == IceBlockState.Frozen)
		{
			Die();
		}
	}

	public override void Die(DamageSource damageSource = DamageSource.Unknown)
	{
		SetState(IceBlockState.Broken, force: false);
		// A respawn-driven break is silent unless the player is dead; any other source plays the
		// sound and shake. Calling Die on an already broken block skips the state change but still
		// plays them.
		if (damageSource != DamageSource.Respawn || global::Player.instance.IsDead())
		{
			AudioController.instance.PlaySound2D(AudioLibrarySO.instance.Get("IceBlockBreak"), MusicMixerType.Fx, new AudioSettings(0.75f));
			ScreenShake.instance.SetImpulseAtPosition(base.transform.position, 0.25f);
		}
	}
}
