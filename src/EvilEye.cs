/*
 * Animates the reward of unlocks. Activate picks the highest unlock that the ending xp passes.
 * Update then steps a state machine from Waiting through MovingMedal, RewardingEye and
 * FinishedDelay to Finished. While the medal moves, a curve drives an interpolated level into the
 * xp bar's m_eventualTarget, and InsightXpBar.Update chases that value. Each unlock the target
 * passes spawns a floating text copy that eases out and destroys itself. The skip flag is cleared
 * at the end of every Update, so a skip request affects only the next frame.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using System.Runtime.CompilerServices;

public class EvilEye : MonoBehaviour
{
    public TextMeshProUGUI unlockedTitle;
    public TextMeshProUGUI unlockText;
    /// <summary>
    /// Assigned from an unlock's id and then used as an array position: spawning resumes at the
    /// entry one past that position.
    /// </summary>
    public byte m_unlockTextIndex = 0;

    /// <summary>
    /// Multiplies the curve output before Mathf.Lerp clamps it. With 3, the lerp reaches the unlock
    /// level once the curve reaches 1/3.
    /// </summary>
    public float m_timeScale = 3;
    public AnimationCurve timeScaleCurve;

    public InsightXpBar xpBar;
    public RectTransform gemsEmissionPoint;
    public InsightXpGems insightGemManager;

    public int m_endingLevel = 0;
    public bool m_wasXPBarPausedLastFrame = false;

    /// <summary>
    /// One unlock: its text, the level that grants it, and its id.
    /// </summary>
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

    public enum EvilEyeState
    {
        Waiting,
        MovingMedal,
        RewardingEye,
        FinishedDelay,
        Finished
    };

    /// <summary>
    /// Starts Finished, so IsDone is true before any Activate.
    /// </summary>
    public EvilEyeState m_state = EvilEyeState.Finished;
    public float m_stateTime;
    public bool m_stateInit;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetState(EvilEyeState state)
    {
        m_state = state;
        m_stateTime = 0;
        m_stateInit = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsDone() => m_state == EvilEyeState.Finished;

    public int m_startingLevel = 0;
    public float m_targetXpValue = 0;
    public UnlockPair[] m_unlocksDescriptions;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Activate(int startingXp, int endingXp)
    {
        m_endingLevel = -1;
        m_wasXPBarPausedLastFrame = false;
        gameObject.SetActive(true);
        // The bar converts the starting xp to a level through its threshold table.
        m_startingLevel = xpBar.GetLevel(startingXp);
        unlockedTitle.gameObject.SetActive(false);
        unlockText.gameObject.SetActive(false);

        m_unlockUpToIndex = -1;

        // Keeps the last index whose level is below endingXp. For example, with levels {2, 5, 9}
        // and endingXp 6 this leaves index 1.
        for (int i = 0; i < m_unlocksDescriptions.Length; i++)
        {
            UnlockPair pair = m_unlocksDescriptions[i];
            if (endingXp > pair.level)
                m_unlockUpToIndex = i;
            }

        // When no unlock is passed, the object is shown but the state is not changed.
        if (m_unlockUpToIndex == -1)
            return;

        m_targetXpValue = endingXp;
        SetState(EvilEyeState.Waiting);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        // Hidden until Activate shows it.
        gameObject.SetActive(false);
    }

    public float m_textSpawnTimer = 0f;

    /// <summary>
    /// A spawned unlock label. Each frame moves it from its start to its end with a quartic
    /// ease-out lasting one second.
    /// </summary>
    public class UnlockText
    {
        public byte id;
        public TextMeshProUGUI text;

        public float m_easeInTime;

        public Vector3 m_startPosition;
        public Vector3 m_endPosition;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            m_easeInTime = Mathf.Clamp(m_easeInTime + Time.deltaTime, 0, 1);

            // Halfway, at 0.5 s, the ease gives 1 − 0.5⁴ = 0.9375 of the distance.
            text.transform.localPosition = Vector3.Lerp(m_startPosition, m_endPosition, 1 - Mathf.Pow(1 - m_easeInTime, 4));
        }
    }

    public List<UnlockText> m_unlockObjects = new List<UnlockText>();

    public bool m_skip = false;

    public int m_unlockUpToIndex = 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        // Labels are removed once their ease reaches 1. The i-- keeps the index on the element
        // that RemoveAt shifts down.
        for (int i = 0; i < m_unlockObjects.Count; i++)
        {
            UnlockText ut = m_unlockObjects[i];
            ut.Update();
            if (ut.m_easeInTime >= 1)
            {
                GameObject.Destroy(ut.text.gameObject);
                m_unlockObjects.RemoveAt(i--);
            }
        }

        // A state's first frame runs with m_stateInit false; it is set once a frame ends in the same state.
        EvilEyeState startState = m_state;

        switch (m_state)
        {
            // Moves on next frame without SetState, so m_stateTime is not reset here.
            case EvilEyeState.Waiting:
                {
                    m_state = EvilEyeState.MovingMedal;
                    m_stateInit = false;

                    break;
                }
            case EvilEyeState.MovingMedal:
                {
                    m_stateTime += Time.deltaTime;
                    float progress = m_stateTime;

                    // Interpolates from the starting level to the reached unlock's level,
                    // truncated to an int. For example, start 2, unlock 8, curve 0.1 and scale 3
                    // give t 0.3, so 3.8 becomes 3.
                    m_targetXpValue = (int)Mathf.Lerp(m_startingLevel, m_unlocksDescriptions[m_unlockUpToIndex].level, timeScaleCurve.Evaluate(m_stateTime) * m_timeScale);
                    // The same value becomes the bar's target, which the bar fills toward at its
                    // own speed.
                    xpBar.m_eventualTarget = (int)Mathf.Lerp(m_startingLevel, m_unlocksDescriptions[m_unlockUpToIndex].level, timeScaleCurve.Evaluate(m_stateTime) * m_timeScale);
                    // Sampled before any labels spawn and read again after the loop.
                    bool wasXPBarPausedLastFrame = xpBar.IsPaused();
					// Spawns a label for every later unlock whose level the truncated target has
					// reached.
					for (int i = m_unlockTextIndex + 1; i < m_unlocksDescriptions.Length; i++)
					{
						var currentUnlock = m_unlocksDescriptions[i];
						if (currentUnlock.level <= Mathf.Floor(m_targetXpValue))
						{
							m_unlockTextIndex = currentUnlock.id;
                            // Places the label on the glow's edge at a slightly earlier point on
                            // the curve. The position is 0 while the bar is still empty.
                            Vector3 pos = xpBar.GetGlowEdgePosition(xpBar.m_currentXPValue == 0 ? 0 : (Mathf.Lerp(m_startingLevel, m_unlocksDescriptions[m_unlockUpToIndex].level, timeScaleCurve.Evaluate(progress - 0.1f)) * m_timeScale / xpBar.m_eventualTarget));

                            // Lifts the label by a tenth of the screen height plus a fixed offset.
                            Vector3 unlockPos = pos + new Vector3(5, Screen.height * 0.1f, 16);

                            UnlockText ut = new UnlockText();

                            ut.id = m_unlockTextIndex;
                            ut.text = GameObject.Instantiate(unlockText, transform);
                            ut.text.gameObject.SetActive(true);

                            ut.m_easeInTime = 0;
                            ut.m_startPosition = unlockPos; 
                            // The label drifts 32 units right and 16 up while it eases.
                            ut.m_endPosition = unlockPos + new Vector3(+32, 16, 0);

                            m_unlockObjects.Add(ut);

                            m_textSpawnTimer = 0.2f;

                            AkUnitySoundEngine.PostEvent("Insight_Award_Icon", insightGemManager.gameObject);
						}
					}


					m_textSpawnTimer -= Time.deltaTime;

                    // When the bar has just come out of a level-up pause, the timer is set to the
                    // bar's pause time.
                    if (xpBar.m_currentXPValue != 0 && !xpBar.IsPaused() && wasXPBarPausedLastFrame)
                    {
                        m_textSpawnTimer = xpBar.m_levelUpPauseTime;
                    }

                    // The curve has carried the target to the last unlock: the eye is rewarded.
                    if (timeScaleCurve.Evaluate(m_stateTime) * m_timeScale >= 1)
                        m_state = EvilEyeState.RewardingEye;

                    break;
                }
            case EvilEyeState.RewardingEye:
                {
                    // Keeps advancing the curve so the target can still climb, unless skipping.
                    m_stateTime += Time.deltaTime;
                    if (!m_skip)
                    {
						m_targetXpValue = (int)Mathf.Lerp(m_startingLevel, m_unlocksDescriptions[m_unlockUpToIndex].level, timeScaleCurve.Evaluate(m_stateTime) * m_timeScale);
						xpBar.m_eventualTarget = (int)Mathf.Lerp(m_startingLevel, m_unlocksDescriptions[m_unlockUpToIndex].level, timeScaleCurve.Evaluate(m_stateTime) * m_timeScale);
					}

                    // Hides the templates and every label still easing.
                    unlockedTitle.gameObject.SetActive(false);
                    unlockText.gameObject.SetActive(false);
					for (int i = 0; i < m_unlockObjects.Count; i++)
					{
						m_unlockObjects[i].text.gameObject.SetActive(false);
                    }
                    m_textSpawnTimer = -1;
                    // Ends once the bar's value, divided back by its gem multiplier, reaches the
                    // unlock's level, or at once on a skip.
                    if (m_skip || xpBar.m_currentXPValue / xpBar.m_gemMultipler >= m_unlocksDescriptions[m_unlockUpToIndex].level)
                        SetState(EvilEyeState.FinishedDelay);
                    break;
                }
            case EvilEyeState.FinishedDelay:
                {
                    // First frame sets a 0.2 s delay, or 0 on a skip. Later frames count it down.
                    if (m_stateInit == false)
                        m_stateTime = m_skip ? 0 : 0.2f;
                    else
                        m_stateTime -= Time.deltaTime;
                    if (m_stateTime <= 0)
                        m_state = EvilEyeState.Finished;
                    break;
                }
            case EvilEyeState.Finished:
                {
                    // Stays visible only while the bar is at or past its last threshold scaled by
                    // the multiplier.
                    if (xpBar.m_currentXPValue < xpBar.m_xpPerLevel[xpBar.m_xpPerLevel.Length - 1] * xpBar.m_gemMultipler)
                        gameObject.SetActive(false);

                    break;
                }
        }

        if (m_state == startState)
            m_stateInit = true;
        // A skip must be set again before each Update for it to keep working.
        m_skip = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FadeOut()
    {
        // Hides at once with no fade.
        gameObject.SetActive(false);
    }

    // Shows or hides the eye.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Change(bool active)
    {
        gameObject.SetActive(active);
    }
}
