/*
 * Campaign selection screen that builds one button per campaign from a template and lays them out
 * by progression state. Setup clones the template only when no buttons exist yet, so later calls
 * reuse the first set whatever array they pass; each clone gets its data, localized text and
 * sprite and joins the delayed-load buttons. ResetButtons then sets each button's height, rotation
 * and ongoing effect, and the campaign select screen is set up after it.
 */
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
    public string _selectedCampaignID = "";

    // Selects the given campaign's button; an empty ID leaves the screen in its default setup.
    public void DefaultSetupSelectCampaign(string campaignID)
    {
        _selectedCampaignID = campaignID;
        // Matches by campaignID; with no match or no holder only the ID is stored.
        MenuButtonCampaign selected = _campaignButtons == null ? null : _campaignButtons.Find(b => b != null && b._campaignData != null && b._campaignData.campaignID == campaignID);
        if (selected != null && selected.ButtonHolder != null)
            selected.ButtonHolder.SetSelected();
    }

    public bool IsDefaultCampaignSetup()
    {
        // A null or empty ID means the default setup.
        return string.IsNullOrEmpty(_selectedCampaignID);
    }

    public void Setup(CampaignData[] campaigns)
    {
        if(_campaignButtons == null || _campaignButtons.Count == 0)
        {
            _campaignButtons = new List<MenuButtonCampaign>();
            GameObject go;
            for (int i = 0; i < campaigns.Length; ++i)
            {
                // Clones share the template's parent.
                go = Instantiate(_campaignButtonTemplate.gameObject, _campaignButtonTemplate.gameObject.transform.parent);
                MenuButtonCampaign campaignButton = go.GetComponent<MenuButtonCampaign>();
                campaignButton._campaignData = campaigns[i];

                campaignButton.logoText.Localize();
                campaignButton.startText.Localize();
                campaignButton.image.sprite = campaigns[i].campaignSprite;
                buttonsToLoad.Add(campaignButton.ButtonHolder);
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
            CampaignData campaign = _campaignButtons[i]._campaignData;
            {
                // Buttons without campaign data are left as they are.
                if (campaign != null)
                {
                    // Active campaigns use the active height and rotation and turn their ongoing
                    // effect on; the rest use the inactive values and turn it off.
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
