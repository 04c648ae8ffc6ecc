/*
 * Builds a list of tips from tipsManager and drives the tip text's alpha through a spring updated
 * every frame. Start must run before SetupTips or Refresh, since SetTip uses the spring it
 * creates.
 */
using System.Collections.Generic;
using UnityEngine;

using TMPro;

public class UITipsWindow : MonoBehaviour
{
    public TipsManager tipsManager;
    public TextMeshProUGUI tipText;
    public TorvaBexLocalizedText tipText_Localized;
    // The controls panel shown beside the tips; it switches its pages in a coroutine.
    public MonoBehaviour ControlsPanelController;

    public SpringFloat _tipAlphaSpring;

    public List<UITip> _currentAvailableTips = new List<UITip>(); 
    public int _currentTipIndex;

    public void Start () 
    {
        _tipAlphaSpring = new SpringFloat (0, 30, .75f);
    }

    public void Update () 
    {
        _tipAlphaSpring.Update ();
        tipText.alpha = _tipAlphaSpring.value;
    }

    public void SetupTips () 
    {
        // Fetch tips
        _currentAvailableTips = tipsManager.availableTips.ConvertAll (x => new UITip {tipText = x.tipText});

        Refresh (true);
    }

    public void Refresh (bool animate)
    {
        if (_currentAvailableTips.Count < 1) {return;}

        // Clamps an index left over from a longer list back into range.
        _currentTipIndex = Mathf.Clamp (_currentTipIndex, 0, _currentAvailableTips.Count - 1);

        SetTip (_currentAvailableTips[_currentTipIndex], animate);
    }

    public void SetTip (UITip newTip, bool animateAlpha) 
    {
        // Animated, the alpha eases toward 0 from its current value; otherwise it snaps to 0 and
        // then rises toward 1.
        if (animateAlpha) {
            _tipAlphaSpring.target = 0;
        }else{
            _tipAlphaSpring.Force (0);
            _tipAlphaSpring.target = 1;
        }

        tipText.text = newTip.tipText;
        return;
    }

    public class UITip {
        public string tipText;
        public Tip _tip;

        public Tip GetTip () 
        {
            return _tip;
        }
    }
}
