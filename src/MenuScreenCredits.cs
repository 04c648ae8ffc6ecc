/*
 * Credits screen that plays a timed sequence once shown. OnSetVisible makes both canvas groups
 * transparent, starts CreditsRoutine and initializes the credits player. The routine plays the
 * victory sound, fades in the credit list and shows each credit item through a pooled entry plus
 * one clone per extra name, fades the list out, shows patron names as lights when a patron item
 * was seen, then plays the logo animation with its own fade. It then starts FinalCreditsRoutine,
 * which fades the screen and leaves through FinishCredits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using eToile;
using DG.Tweening;
using DialogueEditor;

public class MenuScreenCredits : MenuScreen
{
    public CanvasGroup creditsContent;
    public CanvasGroup finalLogo;
    public CreditsPlayer creditsPlayer;
    /// <summary>
    /// Seconds for each fade and hold step of CreditsRoutine.
    /// </summary>
    public float fadeInTime = 0.5f;
    public float holdTime = 2;
    public float fadeOutTime = 0.5f;
    public float logoFadeInTime = 1;
    public float logoHoldTime = 2;
    public float logoFadeOutTime = 0.5f;
    public float finalWaitTime = 2;

    public override void OnSetVisible(bool animate)
    {
        base.OnSetVisible(animate);
        creditsContent.gameObject.SetActive(true);
        creditsContent.alpha = 0;
        finalLogo.alpha = 0;
        creditsRoutine = StartCoroutine(CreditsRoutine());
        creditsPlayer.InitCreditsPlayer();
    }

    public Coroutine creditsRoutine;
    public Coroutine finalRoutine;

    public IEnumerator CreditsRoutine()
    {
        GameControllerBase.Instance._soundMixerController.PlayLevelVictory();

        // Show all of the credits that have been collected from people
        yield return new WaitForSeconds(1);
        yield return DOTween.To(x => creditsContent.alpha = x, 0, 1, fadeInTime).WaitForCompletion();
        bool patron = false;
        foreach (var item in creditsPlayer.GetCreditItems())
        {
            // The patron item only sets the flag here; its names are read later from the last item
            // in the list, so it has to be the last one.
            if (item.name == "Patron/")
            {
                patron = true;
                continue;
            }

            // Parse the information from a line of credits
            string title = item.name.Substring(0, item.name.Length - 1);
            string name = item.creditsList[0].name;

            SingleCreditObject credit = creditsPlayer.GetPooledObject();
            credit.characterImage.gameObject.SetActive(false);
            credit.characterSheet = null;
            credit.holder.sizeDelta = new Vector2(credit.holder.sizeDelta.x, credit.defaultHeight);

            credit.title.variables.rawVariables["title"] = title;
            credit.title.Localize();

            credit.name.variables.rawVariables["name"] = name;
            credit.name.Localize();

            // Play a short / long animation depending on if there is more than one name
            var animType = item.creditsList.Count == 1 ? AnimationType.POPUP_SHORT : AnimationType.POPUP_LONG;
            credit.anim.TurnAnimationOn(AnimationType.IDLE);
            credit.anim.TurnAnimationOn(animType);

            // Add additional rows for each of the other credits
            if (item.creditsList.Count > 1)
            {
                bool first = true;
                foreach (var creditItem in item.creditsList)
                {
                    // We skip the first since it was added already in the anim above
                    if (first)
                    {
                        first = false;
                        continue;
                    }

                    // Duplicate credit
                    var newCredit = Instantiate(credit, credit.transform.parent);
                    newCredit.name.variables.rawVariables["name"] = creditItem.name;
                    newCredit.name.Localize();
                    newCredit.anim.TurnAnimationOn(AnimationType.IDLE);
                    newCredit.anim.TurnAnimationOn(AnimationType.ADDITIONAL_LINE);
                }
            }

            yield return new WaitForSeconds(animType == AnimationType.POPUP_SHORT ? 0.5f : 1);
        }

        yield return new WaitForSeconds(holdTime);
        yield return DOTween.To(x => creditsContent.alpha = x, 1, 0, fadeOutTime).WaitForCompletion();
        creditsContent.gameObject.SetActive(false);

        // Show patron's at the end (no big deal if there are none)
        if (patron)
        {
            foreach (var name in creditsPlayer.GetCreditItems()[^1].creditsList)
            {
                PrismLight light = Instantiate(creditsPlayer.patronLight.gameObject, finalLogo.transform).GetComponent<PrismLight>();
                light.fallThrough.gameObject.SetActive(false);
                RectTransform rect = light.GetComponent<RectTransform>();

                TextMeshProUGUI text = light.movingObject.GetComponent<TextMeshProUGUI>();
                text.text = name.name;
                text.rectTransform.anchoredPosition = new Vector2(0, text.rectTransform.anchoredPosition.y);

                // The light starts at the text width plus half the light's own width, ends 0 to 2
                // further, and its duration shifts by up to 1.5 s either way, e.g. 4 s becomes 2.5
                // to 5.5 s.
                float width = text.rectTransform.sizeDelta.x + rect.sizeDelta.x / 2;
                light.startX = width;
                light.endX = width + Random.Range(0, 3);
                light.duration = light.duration - 1.5f + Random.value * 3;

                light.holder.transform.localPosition = new Vector3(light.holder.offsetX, 0, light.holder.transform.localPosition.z);
                light.StartFlicker();
                // The short pause staggers the lights one after another.
                yield return new WaitForSeconds(0.01f);
            }

            yield return new WaitForSeconds(3f);
        }

        Animator logoAnim = GetComponentInChildren<Animator>();

        logoAnim.Play("EToileLogo", 0, 0);

        // The two waits add up to 1.5 s before the logo fades in.
        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(0.5f);
        yield return DOTween.To(x => finalLogo.alpha = x, 0, 1, logoFadeInTime).WaitForCompletion();
        yield return new WaitForSeconds(logoHoldTime);
        yield return DOTween.To(x => finalLogo.alpha = x, 1, 0, logoFadeOutTime).WaitForCompletion();

        // Finished Credits
        yield return new WaitForSeconds(finalWaitTime);
        finalRoutine = StartCoroutine(FinalCreditsRoutine());

        yield return null;
    }

    public void FinishCredits()
    {
        // Offline play goes to the offline popup; online play goes to the incoming video call
        // screen, through DirectToNewScreen unless saviorSeqenceChoice is set, else through
        // SetActiveMenu. Each path enables the button holder input module again.
        if (LevelDataUtility.IsPlayingOffline())
        {
            MenuScreenManager.Instance.SetActiveMenu(MenuScreenManager.Instance.screenDialogueOfflinePopup);
            GameControllerBase.Instance._buttonHolderInputModule.enabled = true;
        }

        else
        {
            if (MenuScreenManager.Instance.screenDialogueIncomingVideoCall.saviorSeqenceChoice == false)
            {
                MenuScreenManager.Instance.DirectToNewScreen(MenuScreenManager.Instance.screenDialogueIncomingVideoCall);
                GameControllerBase.Instance._buttonHolderInputModule.enabled = true;
            }

            else
            {
                MenuScreenManager.Instance.SetActiveMenu(MenuScreenManager.Instance.screenDialogueIncomingVideoCall);
                GameControllerBase.Instance._buttonHolderInputModule.enabled = true;
            }
        }
    }

    public IEnumerator FinalCreditsRoutine()
    {
        // The screen fade starts 2 s before FinishCredits switches menus.
        GameControllerBase.Instance.gameObject.transform.GetComponent<FadeController>().FadeIn();
        yield return new WaitForSeconds(2);
        FinishCredits();
        
    }

    public bool TryUnlockHellRush()
    {
        // Returns true and sets the hard-mode flag to 1 only while the boss rush is still locked;
        // otherwise nothing changes.
        if (UnlockData.ContextBossRush().EvaluateBool().value == false)
        {
            PlayerProgressController.Context().SetInt(PlayerProgressController.beatHardModeENUM, 1);

            return true;
        }

        return false;
    }

    public void CompleteCredits()
    {
        // Stops the main timer, marks the review complete in PlayerPrefs and in the controller,
        // writes the save files and waits for their checksum before running the final ending.
        Steam_TimerController.Instance.StopTimer(Steam_TimerController.SteamStatLabels.MainTimer);
        PlayerPrefs.SetString(PlayerPrefController.PrefReviewCompleteKey, PlayerPrefController.PrefReviewComplete_True);
        PlayerPrefController.Context().ReviewComplete.value = true;
        SaveLoadController.Context().WriteSaveFiles();
        SaveLoadController.Context().WaitForChecksumThenContinue();

        ProgressionController.Instance.OnFinalEnding();

        // Achievement progress is added only when the true ending key is non-empty and that
        // achievement is not yet complete.
        if (Steam_Connect.TrueEndingKey.Length != 0)
        {
            if (!Steam_AchievementController.CheckIfTrueEndingCompleted())
            {
                Steam_AchievementController.ProgressTrueEnding();
            }
        }
    }

    public string bonusCreditsDialogueIDForTrueEnding;
    public string bonusCreditsDialogueIDForNormalEnding;
}
