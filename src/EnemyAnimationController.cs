/*
 * Drives an enemy's legacy Animation clips, named by the idle, attack and hit strings, and
 * crossfades back to idle without further calls. Enemy calls Attack on entering its attacking
 * state and Hit every frame while frozen or flying. Each call switches idle off and blends the
 * action clip in. The update loop runs only while enabled and fades idle back in once the action
 * clip passes a set fraction of its length.
 */
using UnityEngine;

public class EnemyAnimationController : MonoBehaviour, IManagedUpdateBehaviour
{
	public Animation enemyAnimation;

	public AnimationClip idleClip;
	public AnimationClip attackClip;
	public AnimationClip hitClip;

	public string idle = "Idle";
	public string attack = "Attack";
	public string hit = "Hit";

	public float idleToAttackBlend = 0.1f;
    public float idleToHitBlend = 0.1f;

	public float attackToIdleStartNormalized = 0.5f;
	public float attackToIdleBlendNormalized = 0.1f;
	public float attackToIdleTime = 1f;

	public float hitToIdleStartNormalized = 0.5f;
	public float hitToIdleBlendNormalized = 0.1f;
	public float hitToIdleTime = 1f;

	public float idleSpeed = 1.0f;
	public float attackSpeed = 1.0f;
	public float hitSpeed = 1.0f;

	public float idleQueueTime = 0.0f;
	public float idleBlendTime = 0.2f;

	public AnimationState currAnim;

	private bool attackToIdleStarted;
	private bool hitToIdleStarted;

    public void OnEnable()
    {
        UpdateManager.SubscribeToUpdate(this);
    }

    public void OnDisable()
    {
        UpdateManager.UnsubscribeFromUpdate(this);
    }

    public void OnUpdate(float deltaTime)
	{
		if (idleQueueTime >= 0)
		{
			idleQueueTime -= deltaTime;
			// With the default of zero, the first tick drives this negative, so idle fades in on
			// the first update; pinning it to -1 keeps the outer check false, so this fires only
			// once.
			if (idleQueueTime < 0)
			{
				idleQueueTime = -1f;
				enemyAnimation[idle].enabled = true;
				enemyAnimation.Blend(idle, 1.0f, idleBlendTime);
			}
		}

		// The started flag makes the idle blend fire once per attack; with the default 0.5 it
		// begins halfway through the clip, and Attack clears the flag for the next attack.
		if (enemyAnimation[attack].enabled && !attackToIdleStarted && enemyAnimation[attack].normalizedTime > attackToIdleStartNormalized)
		{
			attackToIdleStarted = true;
			enemyAnimation[idle].enabled = true;
			enemyAnimation.Blend(idle, 1.0f, attackToIdleBlendNormalized);
		}
		if (enemyAnimation[hit].enabled && !hitToIdleStarted && enemyAnimation[hit].normalizedTime > hitToIdleStartNormalized)
		{
			hitToIdleStarted = true;
			enemyAnimation[idle].enabled = true;
			enemyAnimation.Blend(idle, 1.0f, hitToIdleBlendNormalized);
		}
	}

	public void Attack()
	{
		enemyAnimation[idle].enabled = false;
		enemyAnimation[attack].enabled = true;
		attackToIdleStarted = false;

		enemyAnimation[idle].weight = 0;
		currAnim = enemyAnimation[attack];

		enemyAnimation.Blend(attack, 1.0f, idleToAttackBlend);
		enemyAnimation[attack].speed = attackSpeed;
    }

	public void Hit()
	{
		enemyAnimation[idle].enabled = false;
		enemyAnimation[hit].enabled = true;
		hitToIdleStarted = false;

		enemyAnimation.Blend(hit, 1.0f, idleToHitBlend);
		enemyAnimation[hit].speed = hitSpeed;
	}
}
