/*
 * Scrolls a credits roll upward by raising creditsMover's local y each frame, starting from
 * creditsStartYPosition, until a stop height is reached, then snaps it back to the start.
 * InitCreditsPlayer launches the coroutine. The speed is chosen again each frame, so holding the
 * positive Y or X button fast-forwards only while it is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Runtime.CompilerServices;

public class CreditsPlayer : MonoBehaviour
{

    public Transform creditsMover;
    public Transform creditsEndToken;
    public float endWhenTokenReachesYValue;
    public float creditsStartYPosition;
    public float scrollSpeed;
    public float scrollSpeedFastForward;
    public string musicID;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ResetCredits() {
        creditsMover.localPosition = new Vector3(creditsMover.localPosition.x, creditsStartYPosition, creditsMover.localPosition.z);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitCreditsPlayer()
    {
        StartCoroutine(PlayCreditsRoutine());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator PlayCreditsRoutine()
    {
        ResetCredits();
        while (true)
        {
            // Speed up when we click!
            float internalCreditsScrollSpeed = scrollSpeed;
            if (eToileLevelHandler.GetInputAction(eToileLevelHandler.InputAction.PositiveYButton, true) ||
                eToileLevelHandler.GetInputAction(eToileLevelHandler.InputAction.PositiveXButton, true))
            {
                internalCreditsScrollSpeed = scrollSpeedFastForward;
            }
            // Speeds are in units per second; at 50 with a 0.02 second frame, the roll rises by 1.
            creditsMover.localPosition = new Vector3(creditsMover.localPosition.x, creditsMover.localPosition.y + (internalCreditsScrollSpeed * Time.deltaTime), creditsMover.localPosition.z);
            // A zero endWhenTokenReachesYValue means stop at creditsEndToken's local y; with the
            // token at 3000, the loop ends once the mover reaches 3000.
            if (creditsMover.localPosition.y >= (endWhenTokenReachesYValue == 0 ? creditsEndToken.localPosition.y : endWhenTokenReachesYValue))
                break;
            yield return null;
        }
        ResetCredits();
    }

}
