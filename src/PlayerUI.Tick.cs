/*
 * Per-frame work for PlayerUI. It counts down the portrait-shake and kill-combo timers, fades the
 * curse and kill-confirm overlays as their timers run out, and steps the shocker and telefrag
 * values through their springs into their materials. It also eases the boost overlay toward
 * targetBoostAmount and runs boost particles while the value is near full.
 */
using UnityEngine;

public partial class PlayerUI
{
    public void Update()
	{
		// Both timers are clamped at zero. OnGotKill checks _killComboTimer, so a kill counts
		// toward the combo only while it is above zero.
		shakePortraitUpdateTimer = Mathf.Max(0f, shakePortraitUpdateTimer - Time.deltaTime);
		_killComboTimer = Mathf.Max(0f, _killComboTimer - Time.deltaTime);

        if (curseTimer > 0f)
        {
            curseTimer -= Time.deltaTime;
            // The curse amount scales from 0.5 down to 0; halfway through the scroll time it is
            // 0.25.
            curseOverlayMat.SetFloat(curseOverlayMaterialPropID, (curseTimer / curseScrollTime) * 0.5f);

            if (curseTimer <= 0f)
            {
                curseOverlay.enabled = false;
            }
        }

        if (killConfirmTimer > 0f)
        {
            killConfirmTimer -= Time.deltaTime;

            // The kill-confirm amount scales from 0.3 down; at 1 s left of 2 s it is 0.15.
            killConfirmOverlayMat.SetFloat(killConfirmMaterialPropID, (killConfirmTimer / killConfirmScrollTime) * 0.3f);

            if (killConfirmTimer <= 0f)
            {
                killConfirmOverlay.enabled = false;
            }
        }

        shockerCurrentValue = shockerOverlaySpring.Update(shockerCurrentValue);

        shockerOverlayMat.SetFloat(shockerOverlayMaterialPropID, shockerCurrentValue);

        telefragCurrentValue = telefragOverlaySpring.Update(telefragCurrentValue); 

        telefragOverlayMat.SetFloat(telefragOverlayMaterialPropID, telefragCurrentValue);

        //boost stuff
        boostAmount = Mathf.Lerp(boostAmount, targetBoostAmount, Time.deltaTime * 8f);
        boostOverlayMat.SetFloat(boostOverlayMaterialPropID, boostAmount * 1f);

        if (boostParticles != null)
        {
            if (boostAmount > BOOST_PARTICLE_THRESHOLD)
            {
                var main = boostParticles.main;
                boostParticles.gameObject.SetActive(true);

                // Above the threshold the difference is negative, so speed rises past 1. For
                // example, boostAmount 1 gives 1 + 0.05 × 16 = 1.8.
                main.simulationSpeed = 1f - (BOOST_PARTICLE_THRESHOLD - boostAmount) * 16;

                if (boostParticles.isPlaying == false)
                {
                    boostParticles.Play();
                }
            }
            else
            {
                boostParticles.gameObject.SetActive(false);
                boostParticles.Stop();
            }
        }
	}
}
