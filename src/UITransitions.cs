/*
 * Eased transitions run as coroutines: EaseValue moves a Vector3 from one value to another over a
 * time, hands every step to a setter and calls the finish callback at the end.
 */
using System;
using System.Collections;
using UnityEngine;

namespace eTouch
{
    public static class UITransitions
    {
        public static IEnumerator EaseValue(float time, Vector3 from, Vector3 to, Action<Vector3> setter, Action onFinish = null)
        {
            float timer = 0f;
            while (timer < time)
            {
                timer += Time.deltaTime;
                float t = Mathf.Clamp01(timer / time);
                setter?.Invoke(Vector3.Lerp(from, to, 1f - (1f - t) * (1f - t)));
                yield return null;
            }
            setter?.Invoke(to);
            onFinish?.Invoke();
        }
    }
}
