/*
 * Slides the top and bottom letterbox bars in mirror image along y, driven by an in curve or an
 * out curve sampled at the time since the last FadeIn or FadeOut.
 */
using UnityEngine;

using UnityEngine.UI;

public class UIPillarBox : MonoBehaviour
{
    public RectTransform rightSide;
    public RectTransform leftSide;
    public RectTransform topSideLetterBox;
    public RectTransform bottomSideLetterBox;

    public AnimationCurve inCurve;
    public AnimationCurve outCurve;

    public bool m_fadingOut = false;
    public bool m_fadedOut = false;
    public float m_time = 0;

    public void Start () 
    {
        FadeIn ();
    }

    public void FadeIn (float time = 0)
    {
        m_fadedOut = false;
        m_time = time;
    }

    public void FadeOut ()
    {
        m_fadingOut = true;
        m_time = 0;
    }

    // Called each frame by the owner: hide slides the bars out, and the bars come back in once
    // hide is false again.
    public void ManualUpdate (bool hide)
    {
        if (hide && !m_fadingOut && !m_fadedOut)
        {
            FadeOut ();
        }
        else if (!hide && (m_fadingOut || m_fadedOut))
        {
            m_fadingOut = false;
            FadeIn ();
        }
    }

    public bool IsFadingOut ()
    {
        return m_fadingOut;
    }

    public bool HasFadedOut () {
        return m_fadedOut;
    }

    public void Update()
    {
        if(!m_fadedOut)
        {
            float val = (m_fadingOut) ? outCurve.Evaluate(m_time) : inCurve.Evaluate(m_time);
            m_time += Time.deltaTime;
            // A curve value of 0 puts the top bar at -400 and the bottom at 400; a value of 1
            // moves them to -800 and 800.
            Vector2 newPos = new Vector2(0, (val + 1) * -400);
            topSideLetterBox.anchoredPosition = newPos;
            bottomSideLetterBox.anchoredPosition = new Vector2(0, -newPos.y);
            // Only the out curve can finish: once it reaches 1 the bars stop updating until FadeIn
            // clears m_fadedOut.
            if(val >= 1.0f && m_fadingOut)
            {
                m_fadedOut = true;
                m_time = 0;
                m_fadingOut = false;
            }
        }
    }
}
