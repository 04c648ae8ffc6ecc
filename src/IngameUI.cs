/*
 * The in-game HUD: a labelled value line shown in a given animation style, and the neon exposure
 * panel that can take the place of the rankings.
 */
using System;
using UnityEngine;

public class IngameUI : MonoBehaviour
{
    [Serializable]
    public class NeonExposureUI
    {
        public GameObject neonRankingPanel;

        public bool IsNeonRankingPanelActive()
        {
            return neonRankingPanel != null && neonRankingPanel.activeInHierarchy;
        }
    }

    public static IngameUI Instance;

    public NeonExposureUI neonExposureUI;
    public TorvaBexLocalizedText valueLabel;
    public TMPro.TextMeshProUGUI valueText;
    public UIAnimatorHelper valueAnimator;
    public UIAnimatorHelper.ManualStyle valueStyle;

    private void Awake()
    {
        Instance = this;
    }

    public void SetValueText(string labelKey, string value, UIAnimatorHelper.ManualStyle style)
    {
        valueStyle = style;
        if (valueLabel) valueLabel.SetKey(labelKey);
        if (valueText) valueText.text = value;
        if (valueAnimator) valueAnimator.Play();
    }
}
