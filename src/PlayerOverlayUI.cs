/*
 * Holds the player overlay's restart indicator, escape text and failure text. Awake shows the
 * container, then finds the localized failure label among the children, inactive ones included,
 * when none is assigned.
 */
using UnityEngine;

public class PlayerOverlayUI : MonoBehaviour
{
	public GameObject containerObject;

	public UnityEngine.UI.Image[] restartIndicatorBars;
	public GameObject restartIndicatorHolder;
	public TMPro.TextMeshProUGUI restartIndicatorText;
	public TMPro.TextMeshProUGUI redEscaped;


	public TMPro.TextMeshProUGUI failure;
	public TorvaBexLocalizedText failure_Localized;
	public PlayerUIAlert uiAlertObject;
	public bool IsUIInteracting;

	public void CancelInteraction()
	{
		IsUIInteracting = false;
	}

	public void Awake()
    {
		SetEnabled(true);
		if (!failure_Localized)
			failure_Localized = GetComponentInChildren<TorvaBexLocalizedText>(true);
	}
    public void SetEnabled(bool state)
	{
		if (containerObject.activeSelf != state)
			containerObject.SetActive(state);
	}
}
