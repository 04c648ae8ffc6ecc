/*
 * Outro card menu screen that holds an animator, a title text, a 2.5-second default initial hold,
 * a 2-second default fade-out, and the running transition coroutine.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Runtime.CompilerServices;

public class MenuScreenOutroCard : MenuScreen
{
    public Animator animatorRef;
    public TextMeshProUGUI titleText;
    public float holdTimeInitial = 2.5f;
    public float fadeOutTime = 2f;
    public Coroutine currentTransition;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnSetVisible(bool animate) {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator Transition() => default;
}
