/*
 * Drives one intro card through a state machine. FadeIn resets the timer and shows the card, and
 * Update raises the canvas alpha as seconds pass. Other code moves the card to later states
 * through SetState. Animating counts the timer down and then hands over to FadingOut, which lowers
 * the alpha. Video cards restart their clip at full opacity. IsDone and IsPlaying let callers poll
 * progress, and Stop hides and resets the card.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using System.Runtime.CompilerServices;

public class IntroCard : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public float length;
    public float m_timer = 0;

    // Video support
    public UnityEngine.Video.VideoPlayer videoPlayer;
    public enum CardType
    {
        Image, Video
    }
    public CardType cardType;

    public enum State
    {
        Idle,
        FadingIn,
        Animating,
        FadingOut,
        Done
    }

    public State m_state = State.Idle;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        if (canvasGroup != null)
            canvasGroup.alpha = 0;
        if (videoPlayer != null)
            videoPlayer.loopPointReached += DelegateVideoEnd;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        switch (m_state)
        {
            case State.Idle:
                break;

            // The timer keeps growing past 1 while alpha stays clamped at 1, so the card stays
            // fully visible until SetState moves it on.
            case State.FadingIn:
                if (canvasGroup != null)
                    canvasGroup.alpha = Mathf.Max(0, (Mathf.Min(1, m_timer += Time.deltaTime)));
                else
                    m_state = State.FadingOut; // Instantly move on when we're either off screen or there's no fade in animation
                break;

            // The timer counts down from whatever FadingIn accumulated. At 4, it runs three
            // seconds down to 1, leaving one second for the fade out.
            case State.Animating:
                // Calculations taken care of elsewhere, but we need the fade out to happen here
                if (m_timer <= 1f)
                    m_state = State.FadingOut;
                m_timer -= 1 * Time.deltaTime;
                break;

            // Alpha falls with the timer, so starting from 1 it reaches 0 after one second.
            case State.FadingOut:
                if (canvasGroup != null)
                    canvasGroup.alpha = Mathf.Max(0, (Mathf.Min(1, m_timer -= Time.deltaTime)));
                else
                    m_state = State.Done; // Instantly move on when we're either off screen or there's no fade out animation
                break;

            case State.Done:
                if (this.canvasGroup != null)
                    this.canvasGroup.alpha = 0;
                break;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsDone()
    {
        return m_state == State.Done;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsPlaying()
    {
        return m_state != State.Idle;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]

    public void FadeIn()
    {
        m_state = State.FadingIn;
        m_timer = 0;
        // Video cards appear at full alpha at once and restart their clip from the beginning.
        if (cardType == CardType.Video)
        {
            if (videoPlayer != null)
            {
                if (canvasGroup != null)
                    canvasGroup.alpha = 1.0f;
                videoPlayer.Pause();
                videoPlayer.time = 0;
                videoPlayer.Play();
            }
        }
        gameObject.SetActive(true);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Stop()
    {
        if (this.canvasGroup != null)
            this.canvasGroup.alpha = 0;
        m_state = State.Idle;
        gameObject.SetActive(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetState(State newState)
    {
        m_state = newState;
    }

    // The card's video has played to its end: the card fades out.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DelegateVideoEnd(UnityEngine.Video.VideoPlayer source)
    {
        SetState(State.FadingOut);
    }

}
