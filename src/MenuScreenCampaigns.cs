using eToile;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuScreenCampaigns : MenuScreen
{
    public MenuButtonCampaign _campaignButtonTemplate;
    public List<MenuButtonCampaign> _campaignButtons;

    public void Setup(CampaignData[] campaigns)
    {
        if(_campaignButtons == null || _campaignButtons.Count == 0)
        {
            _campaignButtons = new List<MenuButtonCampaign>();
            GameObject go;
            for (int i = 0; i < campaigns.Length; ++i)
            {
                go = Instantiate(_campaignButtonTemplate.gameObject, _campaignButtonTemplate.gameObject.transform.parent);
                MenuButtonCampaign campaignButton = go.GetComponent<MenuButtonCampaign>();
                campaignButton.campaignReference = campaigns[i];

                campaignButton.logoText.Localize();
                campaignButton.startText.Localize();
                campaignButton.image.sprite = campaigns[i].campaignSprite;
                buttonsToLoad.Add(campaignButton);
                _campaignButtons.Add(campaignButton);
            }
        }

        ResetButtons();
        MenuScreenManager.Instance.screenCampaignSelect.GetComponent<MenuScreenCampaignSelect>().Setup();
    }

    public void ResetButtons()
    {
        for (int i = 0; i < _campaignButtons.Count; ++i)
        {
            CampaignData campaign = _campaignButtons[i].campaignReference;
            {
                if (campaign != null)
                {
                    if (campaign.progressionSystemActive)
                    {
                        _campaignButtons[i].heightOffset = campaign.progressionActiveCampaignHeight;
                        _campaignButtons[i].rotationOffset = campaign.progressionActiveCampaignRotation;
                        _campaignButtons[i].TurnOnOrOffOngoingCampaignVFX(true, true);
                    }

                    else
                    {
                        _campaignButtons[i].heightOffset = campaign.progressionInactiveCampaignHeight;
                        _campaignButtons[i].rotationOffset = campaign.progressionInactiveCampaignRotation;
                        _campaignButtons[i].TurnOnOrOffOngoingCampaignVFX(false);
                    }
                }
            }
        }
    }

}
