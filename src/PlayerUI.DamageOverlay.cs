/*
 * Shows directional damage markers. RequestDamageIndicator picks one of the pooled indicators,
 * sets its material amount to the hit strength as a share of the player's max health, and starts
 * PlayDamageIndicator. That coroutine turns the marker toward the hit source on the horizontal
 * plane for DAMAGE_INDICATOR_ACTIVE_TIME seconds, then hides it and zeroes its amount.
 */
using System.Collections;
using UnityEngine;

public partial class PlayerUI
{
    public void RequestDamageIndicator(Vector3 hitSourceWorldPos, float hitIntensity)
    {
        int index = 0;

        //find a new indicator
        int numTries = 0;
        int maxNumTries = 3;

        // Makes up to three random picks, each moved off the last used index. It stops early at an
        // indicator whose amount is 0 or below; otherwise it keeps the third pick even though it
        // is in use.
        while (numTries < maxNumTries)
        {
            index = Random.Range(0, damageIndicators.Length);

            //keep it different from the last one
            if (index == lastDamageIndicatorIndex)
            {
                // Wraps around, so with 6 indicators index 5 becomes 0.
                index = (index + 1) % damageIndicators.Length;
            }

            numTries++;

            if (damageIndicatorMats[index].GetFloat(damageIndicatorMaterialPropID) <= 0f)
            {
                //free indicator, use this one!
                break;
            }
        }

        lastDamageIndicatorIndex = index;

        //ok indicator is found
        if (damageIndicatorRoutines[index] != null)
        {
            damageIndicatorMats[index].SetFloat(damageIndicatorMaterialPropID, 0f);
            // A reused indicator has its old coroutine stopped, so only one routine turns and
            // hides it.
            StopCoroutine(damageIndicatorRoutines[index]);
        }

        // For example, a 25-point hit with maxHumanHealth 100 writes 0.25.
        damageIndicatorMats[index].SetFloat(damageIndicatorMaterialPropID, hitIntensity / Manager_Player.instance.maxHumanHealth);
        damageIndicatorRoutines[index] = StartCoroutine(PlayDamageIndicator(index, hitSourceWorldPos, hitIntensity / Manager_Player.instance.maxHumanHealth));
    }

    public IEnumerator PlayDamageIndicator(int indicatorIndex, Vector3 hitSourceWorldPos, float hitIntensity)
    {
        Transform indicator = damageIndicators[indicatorIndex].transform;
        float timer = 0f;

        indicator.gameObject.SetActive(true);

        while (timer < DAMAGE_INDICATOR_ACTIVE_TIME)
        {
            //the indicator points at the source of the damage, only on the xz plane
            RotateDamageIndicator(hitSourceWorldPos, ref indicator);

            timer += Time.deltaTime;

            yield return null;
        }

        damageIndicatorMats[indicatorIndex].SetFloat(damageIndicatorMaterialPropID, 0f);
        indicator.gameObject.SetActive(false);
    }

    public static void RotateDamageIndicator(Vector3 hitSourceWorldPos, ref Transform indicator)
    {
        Vector3 toSource = hitSourceWorldPos - indicator.position;
        // Zeroing y keeps the marker to yaw only. A source straight above or below gives a zero
        // vector, and the last rotation is kept.
        toSource.y = 0f;

        if (toSource.sqrMagnitude > 0f)
        {
            indicator.rotation = Quaternion.LookRotation(toSource);
        }
    }
}
