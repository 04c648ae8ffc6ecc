/*
 * Singleton front end for the alert panel. SetAlert with Restart fills the panel with text chosen
 * by whether the player's deck still has uncollected attack cards, shows it, and by default starts
 * an eight-second timer that hides it again. Any other type hides the panel. Start hides it
 * without animation.
 */
using System.Collections;
using UnityEngine;

public class PlayerUIAlertManager : MonoBehaviour
{
    public static PlayerUIAlertManager instance;

    public PlayerUIAlert uiAlertObject;

    //Content Management
    public const string ALERT_TEXT_RESTART = "Interface/PLAYERUI_ALERT_TEXT_RESTART";
    public const string ALERT_TEXT_RESTART_OUTOFCARDS = "You dont have enough cards! You can restart at any time by pressing Restart (R)";

    public enum AlertType
    {
        None,
        Restart
    }

    //Timer Management
    public const float ALERT_TIMER_DURATION_DEFAULT = 8f;
    public Coroutine _SetAlertTimer = null;

	public void Awake()
	{
        // Set in Awake so other components can reach the instance from their Start methods.
        instance = this;
	}

	public void Start()
	{
        ClearAlert(false);
	}

    public void SetAlert(AlertType newAlertType, bool hideAfterTimer=true)
    {
        switch (newAlertType)
        {
            case AlertType.Restart:
            {
                uiAlertObject.SetAlert(GetAlertContentFromType(newAlertType));
                uiAlertObject.SetAlertVisible(true, true);

                // Stopping the old timer first gives a repeated alert a fresh eight seconds,
                // instead of letting the earlier timer hide it.
                if (_SetAlertTimer != null)
                {
                    StopCoroutine(_SetAlertTimer);
                    _SetAlertTimer = null;
                }

                // With hideAfterTimer false, the alert stays visible until another SetAlert or
                // ClearAlert call.
                if (hideAfterTimer == true)
                {
                    _SetAlertTimer = StartCoroutine(SetAlertTimer(ALERT_TIMER_DURATION_DEFAULT));
                }
                break;
            }

            default:
            {
                ClearAlert(true);
                break;
            }
        }
    }

    public void ClearAlert(bool animate)
    {
        uiAlertObject.SetAlertVisible(false, animate);
    }

    public PlayerUIAlert.AlertContent GetAlertContentFromType(AlertType newAlertType)
    {
        return new PlayerUIAlert.AlertContent()
        {
            text =
                Database_PlayerCards.instance.GetPlayerDeck().HasUncollectedAttackCards()
                    ? LOC_DatabaseManager.instance.GetText(ALERT_TEXT_RESTART)
                    : ALERT_TEXT_RESTART_OUTOFCARDS,
        };
    }

    //Deals with managing the timer for the alert
    public IEnumerator SetAlertTimer(float timerDuration)
    {
        float timer = 0f;

        while (timer < timerDuration)
        {
            timer += Time.deltaTime;
            yield return null;
        }

        // Cleared before hiding, so the field no longer refers to this finished routine.
        _SetAlertTimer = null;
        ClearAlert(true);
    }
}
