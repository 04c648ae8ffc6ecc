/*
 * Shows xp progress. An inner bar's height tracks progress within the current level, a glow's
 * depth tracks progress toward the last threshold, and a label shows the level. m_currentXPValue
 * is kept in units scaled by m_gemMultipler, while the thresholds, m_eventualTarget and Skip's
 * argument are plain xp. Update moves the value toward the target unless a level-up pause is
 * counting down. Init loads thresholds and the multiplier from JSON by bar type. EvilEye and
 * InsightXpGems drive the target and pause, and read IsPaused and GetGlowEdgePosition.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PublicData;
using TMPro;
using UnityEngine;

public partial class InsightXpBar : MonoBehaviour
{
    public enum InsightXpBarType
    {
        None,
        Level    = 1,
        Relationship = 20,
    }

    public InsightXpBarType m_insightXpBarType = InsightXpBarType.None;

    /// <summary>
    /// Entry i is the xp needed to reach level i, from 0. Init replaces these for the Level and
    /// Relationship types.
    /// </summary>
    public int[] m_xpPerLevel = new int[] { 0, 600, 1815, 3060, 4335, 5640, 6975, 8340, 9735, 11160, 12615, 14100, 15615, 17160, 18735, 20340, 21975, 23640, 25335, 27060, 28815, 30600, 32415, 34260, 36135, 38040, 39975, 41940, 43935, 45960, 48015, 50100, 52215, 54360, 56535, 58740, 60975, 63240, 65535, 67860};
    public RectTransform barBounds;

    public RectTransform xpBar;
    public RectTransform xpBarGlow;
    public TextMeshProUGUI level;
    public EvilEye_Icon eyeImage;

    public GameObject marks;
    public GameObject marksBG;
    public GameObject marksDividerTemplate;
    public GameObject marksBGDividerTemplate;
    public GameObject max;
    public CanvasGroup levelDisplayCanvasGroup;
    public Animator animator;

    /// <summary>
    /// Plain xp. Update compares it to the scaled value after multiplying by m_gemMultipler.
    /// </summary>
    public float m_eventualTarget = 0;
    public int m_currentXPValue = 0;
    public float m_yScale = 1;
    public float m_zScale = 1;

    /// <summary>
    /// Divisor for the scaled value. The default of 1 keeps the divisions defined before Init.
    /// </summary>
    public int m_gemMultipler = 1;
    
    public List<GameObject> m_marksDividers;
    public List<GameObject> m_marksBGDividers;
    public int m_currentDividers = -1;

    public bool m_active = false;

    public float m_levelUpPauseTime = 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetGemMultipler()
    {
        // Reads the file on every call and does not store the result.
        var json = DataUtil.ReadJson("XPData");
        int multiplier = JsonHelper.GetValue<int>(json, "Units");
        return multiplier;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        // Collapsed to zero width and depth until SetVisible grows it.
        barBounds.localScale = new Vector3(0,1,0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Init(int startXp, InsightXpBarType barType, float target, ActorData relationshipActor=null)
    {
        m_insightXpBarType = barType;
        
        
        int level = 0;
        eyeImage.SetLockGenreIcon(m_insightXpBarType);
        // For None, only the type and icon change. Thresholds and multiplier stay as they were.
        switch (m_insightXpBarType)
        {
            case InsightXpBarType.Level:
            {
                var json = DataUtil.ReadJson("XPData");
                m_gemMultipler = JsonHelper.GetValue<int>(json, "Units");
                var lValues = JsonHelper.GetPrimitiveArray<int>(json, "Level");
                m_xpPerLevel = lValues.ToArray();
                InitGeneric(startXp, target, level, marks);
                break;
            }
            case InsightXpBarType.Relationship:
            {
                var json = DataUtil.ReadJson("XPRelationshipData");
                m_gemMultipler = JsonHelper.GetValue<int>(json, "Units");
                var rValues = JsonHelper.GetPrimitiveArray<int>(json, "Relationship");
                m_xpPerLevel = rValues.ToArray();
                // The actor's relationship level with their favourite actor, or 0 when no actor is
                // given.
                level = relationshipActor?.RelationshipWith(relationshipActor._favouriteActor) ?? 0;
                // The max marker shows only at relationship level 10.
                max.SetActive(level == 10);
                InitGeneric(startXp, target, level, marks);
                break;
            }
        }
    
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetDividerCountForCurrentLevel()
    {
        // One more than the threshold count.
        int dividers = m_xpPerLevel.Length + 1;
        return dividers;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetCurrentXpValue() => m_currentXPValue;
    /// <summary>
    /// Integer division turns the scaled value back into xp before the lookup.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetLevel() => GetLevel(m_currentXPValue / m_gemMultipler);

    /// <summary>
    /// Returns the index of the highest threshold not above xpValue. For example, with thresholds
    /// {0, 100, 250}: 99 gives 0, 100 gives 1, and 300 gives 2. Values past the last threshold give
    /// its index.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetLevel(int xpValue)
    {
        for(int i = 1; i < m_xpPerLevel.Length; i++)
            if(xpValue < m_xpPerLevel[i])
                return i - 1;

        return m_xpPerLevel.Length - 1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float GetPercentToNextLevel()
    {
        float v = 0;
        
        int maxLevelIndex = m_xpPerLevel.Length - 1;
        
        int level = GetLevel();
        // At the top level the bar counts as full.
        if (level >= maxLevelIndex)
            return 1;
        int currentLevelMax = XpThisLevel(level + 1);
        int currentLevelMin = XpThisLevel(level);
        
        // Fraction through the current level. For example, thresholds {0, 100, 250}, multiplier 10
        // and value 1750 give xp 175, level 1, and (175 − 100) / 150 = 0.5.
        v = ((float)m_currentXPValue / m_gemMultipler - currentLevelMin) / (currentLevelMax - currentLevelMin);

        return v;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int XpThisLevel(int level) => (m_xpPerLevel[level]);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        // In scaled units per second. With multiplier 10 this is 50 xp per second.
        float levelUpSpeed = 500f;

        // While the pause is positive it only counts down, and the value does not grow that frame.
        if (m_levelUpPauseTime > 0)
            m_levelUpPauseTime -= Time.deltaTime;
		else if (m_currentXPValue < m_eventualTarget * m_gemMultipler)
        {
            // Clamped so it never passes the target, and it only ever rises. The int cast
            // truncates: at 60 fps, 100 + 8.33 stores 108.
            m_currentXPValue = (int)Mathf.Clamp(m_currentXPValue + (levelUpSpeed * Time.deltaTime), 0, (m_eventualTarget * m_gemMultipler));
        }

        UpdateText();
        UpdateBar();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateBar()
    {
        float yScale = GetPercentToNextLevel() * m_yScale;

        // Drops at once when progress falls, such as after a level change, but eases upward at 8 ×
        // deltaTime.
        if (xpBar.localScale.y > yScale)
            xpBar.localScale = new Vector3(1, yScale, 1);
        else
            xpBar.localScale = Vector3.Lerp(xpBar.localScale, new Vector3(1, yScale, 1), 8f * Time.deltaTime);

        // Overall progress toward the last threshold, scaled by m_zScale.
        float zScale = (float)m_currentXPValue / m_gemMultipler / m_xpPerLevel[m_xpPerLevel.Length-1] * m_zScale;

        // Sets the level display's alpha to 0.05 as the glow starts from near zero, and to 0 when
        // it empties.
        if (zScale > 0 && xpBarGlow.localScale.z < 0.01f)
            SetAlpha(0.05f);
        else if (zScale <= 0 && xpBarGlow.localScale.z > 0.01f)
            SetAlpha(0);

        // Same pattern as the bar: it snaps down and eases up at the slower rate of 2 × deltaTime.
        if (xpBarGlow.localScale.z > zScale)
            xpBarGlow.localScale = new Vector3(1, 1, zScale);
        else
            xpBarGlow.localScale = Vector3.Lerp(xpBarGlow.localScale, new Vector3(1, 1, zScale), 2f * Time.deltaTime);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateText()
    {
        // Levels are shown counting from 1.
        level.text = "" + (GetLevel()+1);
    }

    /// <summary>
    /// True when the scaled value is an exact multiple of the next threshold times the multiplier,
    /// which includes a value of 0. At the top level, the current level's threshold is used
    /// instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsPaused()
    {
        int level = GetLevel();

        int xpTarget = XpThisLevel((level + 1) < m_xpPerLevel.Length ? (level + 1) : level);


        return ((m_currentXPValue % (xpTarget* m_gemMultipler)) == 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Skip(int targetXp)
    {
        // Jumps straight to the given xp, converted into scaled units.
        m_currentXPValue = targetXp * m_gemMultipler;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Grow()
    {
        Vector3 pos = transform.localPosition;

        // Offsets from the current position, so each call moves the bar again. The scale is always
        // set to the same value.
        transform.localPosition = pos + new Vector3(-4, 48, 0);
        transform.localScale = new Vector3(1.25f, 1.25f, 1);
    }
    /// <summary>
    /// A local offset to the glow's edge, which callers add to the bar's world position. −1 means
    /// the glow's current depth. For example, depth 0.5, both scales 1 and bounds width 1 give (0,
    /// 0.25, 0.375).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Vector3 GetGlowEdgePosition(float scale = -1)
    { 
        if (scale == -1)
            return ((Vector3.forward * xpBarGlow.localScale.z + new Vector3(0, m_yScale, m_zScale)) / 2)* barBounds.localScale.x / 2;

        return ((Vector3.forward * scale + new Vector3(0, m_yScale, m_zScale)) / 2)* barBounds.localScale.x / 2;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetAlpha(float alpha)
    {
        levelDisplayCanvasGroup.alpha = alpha;
    }

    /// <summary>
    /// Being an iterator, the body runs only when driven, for example by StartCoroutine.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator SetVisible(bool visible, bool animate)
    {
        // Lerp rate per second for the width change.
        float timeScale = 20;
        m_active = visible;

        // Showing activates the object first. Hiding plays the "Out" animation and deactivates the
        // object after the loop.
        if(visible)
            gameObject.SetActive(true);
        else
            animator.Play("Out");

        // Without animation, width jumps to 1 or 0, and height and depth are set to 1.
        if (!animate)
            barBounds.localScale = new Vector3(visible ? 1 : 0, 1, 1);
        else
        {
            while(animate && barBounds.localScale.x != (visible ? 1 : 0))
            {
                barBounds.localScale = Vector3.Lerp(barBounds.localScale, new Vector3(visible ? 1 : 0, 1, 1), timeScale * Time.deltaTime);

                // Lerp only approaches its end, so widths within 0.01 are snapped to end the loop.
                if (barBounds.localScale.x < (visible ? 1 : 0) + 0.01f && barBounds.localScale.x > (visible ? 1 : 0) - 0.01f)
                    barBounds.localScale = new Vector3(visible ? 1 : 0, 1, 1);

                // While alpha is below 1, it follows width when showing and depth when hiding.
                if(levelDisplayCanvasGroup.alpha != 1)
                {
                    if (visible)
                        SetAlpha(1 * barBounds.localScale.x);
                    else
                        SetAlpha(1 * barBounds.localScale.z);
                }

                yield return null;
            }
        }

        if (!visible)
            gameObject.SetActive(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMarks(int dividers)
    {
		// A missing divider template throws instead of building nothing.
		if (marksDividerTemplate == null)
			throw new System.Exception("Template null");

		// Old containers are destroyed and fresh ones are cloned from the templates. Unity applies
		// Destroy at the end of the frame.
		Destroy(marks);

        if (marksBG != null)
            Destroy(marksBG);

        marks = Instantiate(marksDividerTemplate, transform, false);
        marks.name = "marks";

        if (marksBGDividerTemplate != null)
        {
            marksBG = Instantiate(marksBGDividerTemplate, transform, false);
            marksBG.name = "marksBG";
        }

        m_currentDividers = dividers;
        m_marksBGDividers.Clear();
        m_marksDividers.Clear();

        // Builds dividers − 1 copies of the template's first child. When a background template
        // exists, each copy loses its second child and each background copy loses its first.
        int dividerCount = dividers - 1;
		for (int i = 0; i < dividerCount; i++)
		{
			GameObject marksDivider = Instantiate(marksDividerTemplate.transform.GetChild(0).gameObject, marks.transform, false);
            
            if(marksBGDividerTemplate != null)
                GameObject.Destroy(marksDivider.transform.GetChild(1).gameObject);

            m_marksDividers.Add(marksDivider);

            if (marksBGDividerTemplate != null)
            {
                GameObject marksBGDivider = Instantiate(marksBGDividerTemplate.transform.GetChild(0).gameObject, marksBG.transform, false);

                GameObject.Destroy(marksBGDivider.transform.GetChild(0).gameObject);

                m_marksBGDividers.Add(marksBGDivider);
            }
        }
        

            // Runs on every call. The copies above were cloned before this Destroy takes effect.
            GameObject.Destroy(marksDividerTemplate.transform.GetChild(0).gameObject);
        if (marksBGDividerTemplate != null)
            GameObject.Destroy(marksBGDividerTemplate.transform.GetChild(0).gameObject);
    }
}
