/*
 * Plays an xp reward as gems flying into the xp bar. Emit resets the bar to the starting xp and
 * starts spawning. Update's state machine then spawns one gem per 10 xp step, one step per frame,
 * until the ending xp. After that it sets the bar's m_eventualTarget and waits for the bar to
 * fill, with a pause handshake through IsPaused and m_levelUpPauseTime. m_stateTime is reused as
 * the xp counted so far, not as a time. Each gem moves through its own states in UpdateGems until
 * it is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;

public class InsightXpGems : MonoBehaviour
{
    public float m_pauseTimer = 0;

    public GameObject insightGem;
    public List<InsightParticle> m_insightParticles = new List<InsightParticle>();

    public InsightXpBar xpBar;
    public RectTransform gemsEmissionPoint;

    /// <summary>
    /// The bar's pause state at the end of the previous Update, so Awarding reacts only on the
    /// frame the pause begins.
    /// </summary>
    public bool m_wasXpBarFreezedLastFrame = false;

    public struct UnlockPair
    {
        public UnlockPair(string d, byte l, byte i)
        {
            description = d;
            level = l;
            id = i;
        }

        public string description;
        public byte level;
        public byte id;
    }

    public enum InsightGemsManageState
    {
        Waiting,
        Spawning,
        Awarding,
        PausedForLevelUp,
        Finished
    };

    /// <summary>
    /// Starts Finished, so IsDone is true until Emit.
    /// </summary>
    public InsightGemsManageState m_state = InsightGemsManageState.Finished;
    public float m_stateTime;
    public bool m_stateInit;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetState(InsightGemsManageState state)
    {
        m_state = state;
        m_stateTime = 0;
        m_stateInit = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsDone() => m_state == InsightGemsManageState.Finished;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator RewardCoroutine(int startingXp, int endingXp)
    {
        yield return null;
    }

    public class InsightParticle
    {
        public enum InsightParticleState
        {
            Spawning,
            WaitingToDeposit,
            Depositing,
            DepositedAnim,
            Deposited
        }

        public Transform particle;
        public float time;
        public float xMult;
        public InsightParticleState state;
        public Vector3 startPos;
        public Vector3 waitPos;
        public ParticleSystem particles;
        public float skipPercent = 0;
    };

    public float m_levelUpSpeed = 5f;
    public float m_targetXpValue = 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Emit(int startingXp, int endingXp)
    {
        m_skip = false;

        m_levelUpSpeed *= (1 / Mathf.Max(Mathf.Pow(xpBar.GetLevel(), 0.8f), 1));
        m_levelUpSpeed = xpBar.GetGemMultipler();

        // Moves the emission point to where the gem template sits.
        gemsEmissionPoint.position = insightGem.transform.position;

        // Gems left over from an earlier run are destroyed before the new run starts.
        for(int i = 0; i < m_insightParticles.Count; i++)
        {
            Destroy(m_insightParticles[i].particle.gameObject);
        }
        m_insightParticles.Clear();

        // The gems count up from the starting xp to the ending one; the bar starts at the starting xp.
        m_stateTime = startingXp;
        m_targetXpValue = endingXp;
        xpBar.Skip(startingXp);

        // Set directly rather than through SetState, because SetState would zero the xp counter.
        m_state = InsightGemsManageState.Spawning;   
        gameObject.SetActive(true);
    }

    public const float GEM_FLIGHT_TIME = 0.25f;

    // One gem of 10 xp: it pops out of the emission point, waits, then flies into the bar's glowing edge.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SpawnGem()
    {
        InsightParticle p = new InsightParticle();
        // Each gem is parented to the emission point and activated, since the template may be
        // inactive.
        p.particle = Instantiate(insightGem, gemsEmissionPoint).transform;
        p.particle.gameObject.SetActive(true);
        p.startPos = gemsEmissionPoint.position;
        p.xMult = Random.Range(-1f, 1f);
        // Hover point: 24 units up and a random sideways offset of up to 16 either way.
        p.waitPos = p.startPos + new Vector3(p.xMult * 16f, 24f, 0f);
        p.particle.position = p.startPos;
        p.particles = p.particle.GetComponentInChildren<ParticleSystem>();
        p.state = InsightParticle.InsightParticleState.Spawning;
        m_insightParticles.Add(p);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateGems()
    {
        for (int i = 0; i < m_insightParticles.Count; i++)
        {
            InsightParticle p = m_insightParticles[i];
            // A skip runs gems four times faster, so a 0.25 s flight takes 0.0625 s.
            p.time += Time.deltaTime * (m_skip ? 4f : 1f);
            float t = Mathf.Clamp01(p.time / GEM_FLIGHT_TIME);
            switch (p.state)
            {
                case InsightParticle.InsightParticleState.Spawning:
                    p.particle.position = Vector3.Lerp(p.startPos, p.waitPos, t);
                    if (t >= 1) { p.state = InsightParticle.InsightParticleState.WaitingToDeposit; p.time = 0; }
                    break;
                case InsightParticle.InsightParticleState.WaitingToDeposit:
                    // Gems hover until spawning ends, then all set off for the bar together.
                    if (m_state != InsightGemsManageState.Spawning) { p.state = InsightParticle.InsightParticleState.Depositing; p.time = 0; }
                    break;
                case InsightParticle.InsightParticleState.Depositing:
                    // The end is recomputed every frame, so gems follow the moving glow edge.
                    p.particle.position = Vector3.Lerp(p.waitPos, xpBar.transform.position + xpBar.GetGlowEdgePosition(), t);
                    // On arrival the gem's particle system plays. It lives one more flight time
                    // before being destroyed.
                    if (t >= 1) { p.state = InsightParticle.InsightParticleState.DepositedAnim; p.time = 0; if (p.particles != null) p.particles.Play(); }
                    break;
                case InsightParticle.InsightParticleState.DepositedAnim:
                    if (t >= 1) { p.state = InsightParticle.InsightParticleState.Deposited; Destroy(p.particle.gameObject); }
                    break;
            }
        }
        // Removal happens after the loop so indices stay valid while iterating.
        m_insightParticles.RemoveAll(p => p.state == InsightParticle.InsightParticleState.Deposited);
    }

    public bool m_skip = false;

    public string m_actorID;
    public int m_actorLevel;

    // Sets the xp the gems award for an actor's insight: none until the actor has been met.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetGemAmountForInsight(string actorID, bool hasMetActor, int xp, int level)
    {
        m_actorID = actorID;
        m_actorLevel = level;
        m_targetXpValue = hasMetActor ? xp : 0;
        // The counter equals the target, so a later Spawning frame spawns one gem and moves on to
        // Awarding.
        m_stateTime = m_targetXpValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ForceGemStatesOff()
    {
        // Hides without destroying gems still in flight.
        m_skip = false;
        m_state = InsightGemsManageState.Finished;
        gameObject.SetActive(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Skip()
    {
        // Only works while spawning. The bar jumps to the full target at once.
        if(m_state == InsightGemsManageState.Spawning)
        { 
            m_skip = true;
            xpBar.Skip((int)m_targetXpValue);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
		// Set true each frame. A transition clears it, so it is false only right after a state
		// change.
		m_stateInit = true;

        m_pauseTimer -= Time.deltaTime;

		switch (m_state)
        {
            case InsightGemsManageState.Waiting:
                {
                    m_state = InsightGemsManageState.Spawning;
                    m_stateInit = false;
                    break;
                }
            case InsightGemsManageState.Spawning:
                {
					// Advances the counter to the next multiple of 10, capped at the target. For
					// example, from 23 toward 47 it goes 30, 40, 47, which takes three frames and
					// three gems.
					m_stateTime = Mathf.Min((int)(m_stateTime / 10) * 10 + 10, m_targetXpValue);
                    SpawnGem();

					// After a skip the target becomes 0, so the Awarding check (value ≥ 0) passes.
					// The bar keeps the value Skip gave it, because it only grows toward a higher
					// target.
					if (m_skip)
                        m_targetXpValue = 0;

                    if (m_skip || m_targetXpValue == m_stateTime)
                    {
                        m_state = InsightGemsManageState.Awarding;
                        m_stateInit = false;
                    }
                    break;
                }
            case InsightGemsManageState.Awarding:
                {
					// The bar chases the counted xp, which equals the target by now unless
					// skipping.
					xpBar.m_eventualTarget = m_skip ? m_targetXpValue: m_stateTime;

					if (xpBar.IsPaused() && !m_wasXpBarFreezedLastFrame)
					{
						m_state = InsightGemsManageState.PausedForLevelUp;
						// The bar holds still for 0.2 s before filling on.
						xpBar.m_levelUpPauseTime = 0.2f;
						m_stateInit = false;
					}
                    else if(xpBar.m_currentXPValue >= m_targetXpValue * xpBar.m_gemMultipler)
                    {
                        m_state = InsightGemsManageState.Finished;
                        m_stateInit = false;
                    }
                    break;
                }
            case InsightGemsManageState.PausedForLevelUp:
                {

					// Lasts a single frame: it copies the pause time and returns to Awarding. The
					// bar counts its own pause down.
					xpBar.m_eventualTarget = m_skip ? m_targetXpValue : m_stateTime;

                    {
                        m_pauseTimer = xpBar.m_levelUpPauseTime;
						m_state = InsightGemsManageState.Awarding;
						m_stateInit = false;
                    }
                    break;
                }
            case InsightGemsManageState.Finished:
                {
                    // Stays visible only while the bar is at or past its last threshold scaled by
                    // the multiplier.
                    if (xpBar.m_currentXPValue < xpBar.m_xpPerLevel[xpBar.m_xpPerLevel.Length - 1] * xpBar.m_gemMultipler)
                        gameObject.SetActive(false);
                    break;
                }
        }

        

        // Recorded after the switch for the next frame's edge check.
        m_wasXpBarFreezedLastFrame = xpBar.IsPaused();
        // Gems keep moving in every state, including after spawning has ended.
        UpdateGems();
    }
}
