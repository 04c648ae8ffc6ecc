/*
 * Time-passage screen. Its Transition coroutine waits out the animator's current clip plus the
 * hold times, flashes through a fade and then runs the single action stored by
 * SetOnCompleteAction.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public class MenuScreenTimePassage : MenuScreen
{
    public Animator animatorRef;
    public TextMeshProUGUI countdownText;
    public TorvaBexLocalizedText countdownText_localized;

    public float holdTimeInitial;
    public float holdTimeSecondary;
    public float fadeOutTime;

    public Action onCompleteAction;

    public Coroutine currentTransition;

    public override void OnSetVisible(bool animate)
    {
    }

    public void SetOnCompleteAction(Action newAction)
    {
        // Clearing first means only newAction stays registered.
        onCompleteAction = null;
        onCompleteAction += newAction;
    }

    public IEnumerator Transition()
    {
        float intialDuration = animatorRef.GetCurrentAnimatorClipInfo(0)[0].clip.length +
            holdTimeInitial + holdTimeSecondary + fadeOutTime;
        // Waits for clip length plus holds minus fadeOut. E.g. a 2 s clip, two 1 s holds and a 0.5
        // s fade wait 3.5 s, then 0.5 s more before the callback.
        yield return  new WaitForSeconds(intialDuration - 2 * fadeOutTime);

        ScreenFader.Instance.SetFade(true);

        ScreenFader.Instance.FullScreenFlash();

        yield return new WaitForSeconds(fadeOutTime);
        ScreenFader.Instance.SetFade(false);

        onCompleteAction();

        yield break;
    }
}
