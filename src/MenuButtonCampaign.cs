using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MenuButtonCampaign : MenuButtonLockable
{
    public TextMeshProUGUI _textCampaignName;
    public CampaignData _campaignData;

    public void SetCampaignData(CampaignData d)
    {
        _campaignData = d;
        _textCampaignName.text = _campaignData._campaignName;
    }

    public void DoPlayCampaign()
    {
        _menuButtonHolder.ResetButton();
        GameController.instance.StartCampaign(_campaignData);
    }
}
