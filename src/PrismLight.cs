/*
 * A light streak on the final credits logo: StartFlicker slides movingObject from startX to endX
 * over duration seconds while switching it on and off at random, like a flickering neon light.
 * fallThrough is the streak's falling part, hidden by the credits.
 */
using System.Collections;
using UnityEngine;

public class PrismLight : MonoBehaviour
{
    public Transform fallThrough;
    public Transform movingObject;
    public PrismLightHolder holder;
    public float startX;
    public float endX;
    public float duration = 3f;

    public void StartFlicker()
    {
        StartCoroutine(FlickerRoutine());
    }

    private IEnumerator FlickerRoutine()
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            Vector3 p = movingObject.localPosition;
            movingObject.localPosition = new Vector3(Mathf.Lerp(startX, endX, t / duration), p.y, p.z);
            movingObject.gameObject.SetActive(Random.value > 0.1f);
            yield return null;
        }
        movingObject.gameObject.SetActive(true);
    }
}
