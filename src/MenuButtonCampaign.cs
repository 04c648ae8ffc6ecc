using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MenuButtonCampaign : MenuButtonLockable
{
    public TextMeshProUGUI _textCampaignName;
    public CampaignData _campaignData;
    public TorvaBexLocalizedText logoText;
    public TorvaBexLocalizedText startText;
    public Image image;
    // Placement of the campaign's button: raised and turned while the campaign is in progress.
    public float heightOffset;
    public float rotationOffset;
    public GameObject _ongoingCampaignVFX;

    // Shows or hides the effect marking a campaign in progress, and puts the button at its
    // height and rotation for that state.
    public void TurnOnOrOffOngoingCampaignVFX(bool on, bool animate = false)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, heightOffset, transform.localPosition.z);
        transform.localRotation = Quaternion.Euler(0f, 0f, rotationOffset);
        if (_ongoingCampaignVFX == null)
            return;
        _ongoingCampaignVFX.SetActive(on);
    }

    public void SetCampaignData(CampaignData d)
    {
        _campaignData = d;
        _textCampaignName.text = _campaignData.campaignDisplayName;
    }

    public void DoPlayCampaign()
    {
        _menuButtonHolder.ResetButton();
        GameController.Instance.StartCampaign(_campaignData);
    }
}
