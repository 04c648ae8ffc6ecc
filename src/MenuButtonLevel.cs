/*
 * Shows one level on a map or level list: name, two-digit number, best-time timer, medal and
 * collectible icon. SetLevelData fills everything, records the level as seen in GameData, then
 * calls UpdateTime. UpdateTime can also be called alone to refresh the timer and medal.
 * DoPlayLevel hands the level to GameController.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonLevel : MenuButtonLockable
{
    public Image _imageTimer;
    public TextMeshProUGUI _textTimer;

    public Image _imageLoreBacking;
    public Image _imageLoreFilled;

    public TextMeshProUGUI _textLevelName;
    public TorvaBexLocalizedText _textLevelName_Localized;
    public LevelData _levelData;
    public TextMeshProUGUI _textLevelIndex;
    public GameObject _loreHolder;
    public Image _medalBG;
    public GameObject _medalHolder;
    public Image _medal;
    public Sprite _iconBGEmpty;
    public Sprite _iconBGFull;
    public Sprite _iconGiftEmptySprite;
    public Sprite _iconGiftSprite;
    public Sprite _iconSidequestEmptySprite;
    public Sprite _iconSidequestSprite;

    public GameData _gameData;
    /// <summary>
    /// Falls back to GameController's data on first use.
    /// </summary>
    public GameData GameDataRef
    {
        get
        {
            if (_gameData == null)
                _gameData = GameController.Instance.gameData;

            return _gameData;
        }
    }

    public void SetLevelData(LevelData ld, int displayIndex)
    {
        _levelData = ld;
        _textLevelName.text = ld.levelDisplayName;

        _textLevelName_Localized.localizationKey = ld.levelDisplayName;
        _textLevelName_Localized.Localize();
        displayIndex++; // Display level 1 when index is 0 thing.
        // Wraps to two digits: index 4 becomes 5 and shows "05", and index 99 becomes 100, wraps
        // to 0 and shows "00".
        displayIndex = displayIndex % 100;
        _textLevelIndex.text = ("0" + displayIndex).Substring(("0" + displayIndex).Length - 2);

        FrameworkUtil.UpdateLocalization(_textLevelName, _textLevelName_Localized);

        _loreHolder.SetActive(false);
        // The collectible holder shows only for sidequests and levels flagged _optionalMedalLike,
        // filled when the level has been completed.
        if (ld.isSidequest || ld._optionalMedalLike)
        {
            _loreHolder.SetActive(true);
            SetHasCollectible(ld.HasBeenCompleted(), ld.isSidequest);
        }

        // Works on whatever text the label holds after the localization update above.
        _textLevelName.text = FrameworkUtil.AbreviateDisplayName(_textLevelName.text, _levelData._abbreviatedDisplayName);

        // Recorded before UpdateTime, so UpdateTime's seen check passes and the level's medal
        // sprite is shown.
        GameDataRef.AddSeenLevelName(ld.levelID);
        UpdateTime();

        if (_levelData._medalSprite)
        {
            if (_medal && _medal.sprite != _levelData._medalSprite)
                _medal.sprite = _levelData._medalSprite;
            if (_medalBG && _medalBG.color != ld._medalColor)
                _medalBG.color = ld._medalColor;
        }
    }

    public void UpdateTime()
    {
        // Hidden first, and shown again only for a completed level with a timer or by the medal
        // branch below.
        _medalHolder.SetActive(false);
        // show timer info
        if (GameDataRef.HasCompletedLevel(_levelData.levelID))
        {
            if (_levelData._timer)
            {
                _medalHolder.SetActive(true);
                BestTime levelBestTime = GameDataRef.GetBestTime(_levelData.levelID);
                _textTimer.text = FrameworkUtil.GetTimerDisplayText(levelBestTime.min, levelBestTime.sec, levelBestTime.hun);

                // The fill comes from the best time measured against the level's silver and bronze
                // thresholds.
                float levelFraction = FrameworkUtil.GetFilledSliderValue(levelBestTime.min, levelBestTime.sec, levelBestTime.hun, _levelData._silverThreshold, _levelData._bronzeThreshold);
                _imageTimer.fillAmount = levelFraction;
            }
            else
                _medalHolder.SetActive(false);
        }
        else
        {
            // A level not yet completed shows an empty timer text and a full bar.
            _textTimer.enabled = true;
            _textTimer.text = "";
            _imageTimer.fillAmount = 1f;
        }

        // show medal info
        if (_levelData._medalSprite)
        {
            // if has seen the level, make sure it shows the medal
            if (GameDataRef.HasSeenLevelName(_levelData.levelID))
            {
                _medal.sprite = _levelData._medalSprite;

                _medalHolder.SetActive(true);
            }
            else
            {
                // Reached only for levels not yet recorded as seen, since SetLevelData records
                // them before calling UpdateTime.
                if (_medal && _medal.sprite != _iconGiftEmptySprite)
                    _medal.sprite = _iconGiftEmptySprite;
            }
        }
    }

    public void SetHasCollectible(bool hasBeenFound, bool isSidequest)
    {
        // The backing shows full or empty by whether the collectible was found. A sidequest's
        // inner icon takes the colour of its difficulty rating.
        _imageLoreBacking.sprite = hasBeenFound ? _iconBGFull : _iconBGEmpty;
        if (!isSidequest)
        {
            _imageLoreFilled.enabled = hasBeenFound;
            _imageLoreFilled.sprite = _iconGiftEmptySprite;
            _imageLoreFilled.enabled = false;
        }
        else
        {
            Color c;
            ColorUtility.TryParseHtmlString(FrameworkUtil.GetSidequestColor(_levelData.difficultyRating), out c);
            _imageLoreFilled.color = c;
            _imageLoreFilled.enabled = true;
            _imageLoreFilled.sprite = _iconSidequestEmptySprite;
        }
    }

    public string GetMedalString(int medal)
    {
        // default shares the gold branch, so any value outside 0 to 2, for example 5, returns the
        // gold key.
        switch (medal)
        {
            default:
            case 3:
                return "MField_UGold_1";
            case 2:
                return "MField_USilver_1";
            case 1:
                return "MField_UBronze_1";
            case 0:
                return "MField_UNone_1";
        }
    }

    public LevelData GetLevelData()
    {
        return _levelData;
    }

    public void DoPlayLevel()
    {
        GameController.Instance.startingLevel = _levelData;
        GameController.Instance.StartLevel();
    }
}
