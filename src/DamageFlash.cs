/*
 * Full-screen flash shown when the player is hurt or uses a consumable: Trigger sets its strength,
 * which fades out over time on the canvas group.
 */
using UnityEngine;

public class DamageFlash : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public float fadeSpeed = 2f;
    public float amount;

    public void Trigger(float strength)
    {
        amount = strength;
        if (canvasGroup)
            canvasGroup.alpha = amount;
    }

    public void Update()
    {
        if (amount <= 0f)
            return;
        amount = Mathf.MoveTowards(amount, 0f, fadeSpeed * Time.deltaTime);
        if (canvasGroup)
            canvasGroup.alpha = amount;
    }
}
