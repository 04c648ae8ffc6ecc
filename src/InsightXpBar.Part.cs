/*
 * The rest of InsightXpBar: the start shared by every bar type, which sets the current and target
 * xp and lays out the level marks, and setting the shown xp outright or back to none.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class InsightXpBar
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitGeneric(int startXp, float target, int startLevel, GameObject marksObject)
    {
        m_currentXPValue = startXp * m_gemMultipler;
        m_eventualTarget = target;
        int dividers = GetDividerCountForCurrentLevel();
        if (marksObject != null && m_currentDividers != dividers)
            SetMarks(dividers);
        UpdateText();
    }

    // Shows the given xp at once, with nothing left to fill.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RenderAmount(int xp)
    {
        m_eventualTarget = xp;
        Skip(xp);
        UpdateText();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ResetAmount()
    {
        m_eventualTarget = 0;
        m_currentXPValue = 0;
    }
}
