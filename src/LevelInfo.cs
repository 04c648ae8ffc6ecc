/*
 * Drives a level information panel. SetLevel fills it from a LevelData: name, preview, best time,
 * medal times, difficulty stars and crystal state. SetModeLevelRush switches to a reduced rush
 * layout, and ResetState blanks the panel when no level is given. Awake localizes and then picks a
 * font for the current language. The two RevealLockedElements coroutines bring back lock overlays
 * that were active, one after another, and each waits out its transition delay before animating
 * its section in.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public partial class LevelInfo : MonoBehaviour, TorvaBexLocalizedTextObject_Interface
{
    // these are the panels that need changing
    public GameObject _panelLevelNormal;
    public GameObject _panelLevelSidequest;

    public Image _levelPreviewImage;
    /// <summary>
    /// Level last built by SetLevel; compared by display name to skip rebuilds and read by the
    /// reveal coroutines.
    /// </summary>
    public LevelData _currentLevel;

    // these are common pieces on the Panel
    public TextMeshProUGUI _levelNameText;
    public TorvaBexLocalizedText _levelNameText_Localized;
    public TextMeshProUGUI _levelBestTime;
    public TextMeshProUGUI _levelBestTimeDescription;
    public TorvaBexLocalizedText _levelBestTimeDescription_Localized;
    public TextMeshProUGUI _levelBestTimeNoMedalText;
    public TorvaBexLocalizedText _levelBestTimeNoMedalText_Localized;
    public TextMeshProUGUI _levelEnvironmentNameText;

    /// <summary>
    /// After SetLevel or ResetState exactly one of these two is active: the filled holder when a
    /// medal is visible, the empty one otherwise.
    /// </summary>
    public GameObject _bestTimeHolder;
    public GameObject _bestTimeEmptyHolder;


    //Difficulty Stars
    public Image[] _difficultyStars;

    //STORE specific panel pieces
    public TextMeshProUGUI _levelStorePrice;
    public TextMeshProUGUI _levelStoreDescription;

    // MY PROGRESS specific panel pieces
    public Image _levelMedal;
    public GameObject _medalInfoHolder;
    public GameObject _medalLockHolder;
    public TextMeshProUGUI _aceMedalTime;
    public TextMeshProUGUI _goldMedalTime;
    public TextMeshProUGUI _silverMedalTime;
    public GameObject _aceMedalBG;
    public GameObject _goldMedalBG;
    public GameObject _silverMedalBG;


    public GameObject _crystalHolder;
    /// <summary>
    /// Filled crystal overlay, shown outside the store when currentMedalLevel is 4 or 5.
    /// </summary>
    public GameObject _crystalHolderFilled;
    public Image _crystalHolderFilledImage;
    public Image _crystalHolderEmptyImage;
    public Sprite _crystalSpriteGiftEmpty;
    public Sprite _crystalSpriteGiftFilled;
    public Sprite _crystalSpriteSidequestEmpty;
    public Sprite _crystalSpriteSidequestFilled;
    public GameObject noGift;

    public TextMeshProUGUI _crystalStateDescriptionText;
    public TorvaBexLocalizedText _crystalStateDescriptionText_Localized;
    public TextMeshProUGUI _crystalStateCaptionText;
    public TorvaBexLocalizedText _crystalStateCaptionText_Localized;
    
   public GameObject _crystalFillBG;



    public UIAnimatorHelper _crystalAnimator;
    public UIAnimatorHelper _timesAnimator;
    public UIAnimatorHelper _insightAniamtor;
    
    
    public GameObject _crystalLock;
    public GameObject _timesLock;
    public GameObject _insightLock;
    public GameObject _emptyFrameFiller;

    /// <summary>
    /// standardColor also tints earned medal times through StyleMedalTime.
    /// </summary>
    public Color standardColor;
    public Color bestTimeColor;
    public int m_fontIndex;

    public TextMeshProUGUI devTime;
    public GameObject devStamp;

    /// <summary>
    /// These constants are localization keys passed to SetKey, not display text.
    /// </summary>
    public const string TIME_STRING_NO_MEDAL = "Interface/LEVELINFO_TIME_STRING_NO_MEDAL";
    public const string TIME_STRING_NO_MEDAL_SIDEQUEST = "Interface/LEVELINFO_TIME_STRING_NO_MEDAL_SIDEQUEST";
    public const string TIME_STRING_BEST = "Interface/LEVELINFO_TIME_STRING_BEST";
    public const string TIME_STRING_NEW_BEST = "Interface/LEVELINFO_TIME_STRING_NEW_BEST";

    public const string TITLE_STRING_LEVEL_RUSH = "Interface/LEVELINFO_TITLE_STRING_LEVEL_RUSH";

    public const string CRYSTAL_FOUND = "Interface/LEVELINFO_CRYSTAL_FOUND";
    public const string CRYSTAL_NOT_FOUND = "Interface/LEVELINFO_CRYSTAL_NOT_FOUND";
    public const string CRYSTAL_CAPTION_GIFT = "Interface/LEVELINFO_CRYSTAL_CAPTION_GIFT";
    public const string CRYSTAL_CAPTION_SIDEQUEST = "Interface/LEVELINFO_CRYSTAL_CAPTION_SIDEQUEST";

    public Coroutine m_revealLockCoroutine;
    public Coroutine m_hintsLockCoroutine;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Localize();
        ChangeFont();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ChangeFont()
    {
        string language = TorvaBexLocalizedTextLord.i.currentLanguage;
        Debug.LogWarning(language.ToString());
        // Falls back to the font already on the name text when langIndex is -1 or no font library
        // exists. Otherwise it takes the library entry at langIndex, so fontAssets needs an entry
        // for every index in use.
        TMP_FontAsset fontAsset = TorvaBexLocalizedTextLord.i.langIndex == -1 || TorvaBexLocalizedTextLord.i.fontLib == null ? _levelNameText.font : TorvaBexLocalizedTextLord.i.fontLib.fontAssets[TorvaBexLocalizedTextLord.i.langIndex];
        _levelNameText.font = fontAsset;
        _levelBestTime.font = fontAsset;
        _levelBestTimeDescription.font = fontAsset;
        _levelBestTimeNoMedalText.font = fontAsset;
        _levelEnvironmentNameText.font = fontAsset;
        _levelStorePrice.font = fontAsset;
        _levelStoreDescription.font = fontAsset;

        _aceMedalTime.font = fontAsset;
        _goldMedalTime.font = fontAsset;
        _silverMedalTime.font = fontAsset;

        _crystalStateDescriptionText.font = fontAsset;
        _crystalStateCaptionText.font = fontAsset;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetModeLevelRush()
    {
        _panelLevelNormal.SetActive(true);
        _panelLevelSidequest.SetActive(false);

        _levelBestTimeDescription_Localized.SetKey(TITLE_STRING_LEVEL_RUSH);
        
        _medalInfoHolder.SetActive(false);

        _bestTimeHolder.SetActive(false);
        _bestTimeEmptyHolder.SetActive(false);

        _emptyFrameFiller.SetActive(false);
        _levelStorePrice.gameObject.SetActive(false);
        _levelStoreDescription.gameObject.SetActive(false);
        _crystalHolder.SetActive(false);

        _medalInfoHolder.SetActive(false);
        _medalLockHolder.SetActive(false);

        _crystalLock.SetActive(false);
        _timesLock.SetActive(false);
        _insightLock.SetActive(false);

        // Only the insight section is animated in; the times and crystal animators are left
        // untouched.
        _insightAniamtor.ShowFromHidden();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetDifficultyStars(int difficulty)
    {
        for (int i = 0; i < _difficultyStars.Length; ++i)
        {
            // Stars with an index below difficulty are shown: 3 shows indices 0 to 2, 0 hides all,
            // and a value above the array length shows all.
            _difficultyStars[i].gameObject.SetActive(i < difficulty);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLevel(LevelData level, bool fromStore, bool isNewScore, bool skipNewScoreInitalDelay)
    {
        // Recorded even when the method returns early below.
        m_levelHasNewBestTime = isNewScore;

        if(_currentLevel != null)
        {
            if (level == null)
            {
                ResetState();
                return;
            }


            // Compared by display name, not by reference: the same name only swaps in the new
            // LevelData and returns, unless isNewScore asks for a full redraw.
            if (_currentLevel.levelDisplayName == level.levelDisplayName)
            {    
                _currentLevel = level;
                if (isNewScore == false)
                {
                    return;
                }
            }
        }

        // Reached when no level was shown before; a null level then also blanks the panel.
        if (level == null)
        {
            ResetState();
            return;
        }

        _currentLevel = level;

        if(_currentLevel.isSidequest == true)
        {
            _panelLevelNormal.SetActive(false);
            _panelLevelSidequest.SetActive(true);
        }
        else
        {
            _panelLevelNormal.SetActive(true);
            _panelLevelSidequest.SetActive(false);
        }
        

        // 2k preview for all environments 
        _levelPreviewImage.sprite = _currentLevel.previewImage;
        _levelNameText.text = _currentLevel.levelDisplayName;
        _levelEnvironmentNameText.text = _currentLevel.levelInfo.environmentName;
        
        // The no-medal string may replace the medal string further down.
        string timeMedalString = TimeUtil.TimeToString(_currentLevel.levelCompletion.currentMedalTime);
        string timeNoMedalString = TimeUtil.TimeToString(_currentLevel.levelCompletion.currentNoMedalTimeAchieved);

        // The ace, gold and silver rows show maxMedalTime, silverMedalTime and bronzeMedalTime, in
        // that order.
        _aceMedalTime.text = TimeUtil.TimeToString(_currentLevel.levelCompletion.maxMedalTime);
        _goldMedalTime.text = TimeUtil.TimeToString(_currentLevel.levelCompletion.silverMedalTime);
        _silverMedalTime.text = TimeUtil.TimeToString(_currentLevel.levelCompletion.bronzeMedalTime);

        _aceMedalBG.SetActive(false);
        _goldMedalBG.SetActive(false);
        _silverMedalBG.SetActive(false);

        // Only medal levels 0, 1 and 2 highlight a row background; any other level leaves all
        // three hidden.
        switch(_currentLevel.levelCompletion.currentMedalLevel)
        {
            case 0:
            _aceMedalBG.SetActive(true);
            break;
            
            case 1:
            _goldMedalBG.SetActive(true);
            break;
            
            case 2:
            _silverMedalBG.SetActive(true);
            break;
            
            default:
            break;
        }

        _aceMedalTime.text = StyleMedalTime(_aceMedalTime.text, _currentLevel.levelCompletion.IsMedalEarned(_currentLevel.levelCompletion.maxMedalTime));
        _goldMedalTime.text = StyleMedalTime(_goldMedalTime.text, _currentLevel.levelCompletion.IsMedalEarned(_currentLevel.levelCompletion.silverMedalTime));
        _silverMedalTime.text = StyleMedalTime(_silverMedalTime.text, _currentLevel.levelCompletion.IsMedalEarned(_currentLevel.levelCompletion.bronzeMedalTime));

        // The medal and best time are shown for completed levels, or whenever cheats are enabled.
        bool medalVisible = _currentLevel.levelCompletion.IsLevelCompleted() || CheatDetection.CheatsEnabled();

        _sidequestCrystalAnimator.ShowFromHidden();

        bool noMedal;
        if (medalVisible)
        {
            noMedal = _currentLevel.levelCompletion.IsNoMedalEarned(_currentLevel.levelCompletion.currentNoMedalTimeAchieved);
            _levelMedal.gameObject.SetActive(true);
            _levelMedal.sprite = SaveState.GetMedalSpriteNoCheatCheck(_currentLevel.levelCompletion.currentMedalLevel, noMedal);
            _bestTimeHolder.SetActive(true);
            _bestTimeEmptyHolder.SetActive(false);
        }
        else
        {
            // With the medal hidden, the sprite is always the no-medal variant.
            noMedal = true;
            _levelMedal.gameObject.SetActive(true);
            _levelMedal.sprite = SaveState.GetMedalSpriteNoCheatCheck(_currentLevel.levelCompletion.currentMedalLevel, noMedal);

            _bestTimeHolder.SetActive(false);
            _bestTimeEmptyHolder.SetActive(true);

        }

        // The test-room check at the end of the method can overwrite these stars.
        if (cheatSecondMedal == false)
        {
            SetDifficultyStars(0);
        }
        else
        {
            SetDifficultyStars(level.levelInfo.primaryDifficulty);
        }


        // if gift item, toggle to correct sprite
        if (level.IsSlotGift())
        {
            _levelBestTimeDescription_Localized.SetKey(TIME_STRING_BEST);

            _crystalHolderFilled.SetActive(false);
            _crystalHolder.SetActive(true);

            _crystalHolderFilledImage.sprite = _crystalSpriteGiftFilled;
            _crystalHolderEmptyImage.sprite = _crystalSpriteGiftEmpty;

            _crystalFillBG.SetActive(true);

            _crystalStateCaptionText_Localized.SetKey(CRYSTAL_CAPTION_GIFT);
        }
        // for all other level types, toggle to sidequest sprite
        else
        {
            // Non-gift levels keep the best-time key only at medal level 4 with a medal earned.
            // Otherwise they show the no-medal key, and the best time text switches to the
            // no-medal time.
            if (level.levelCompletion.currentMedalLevel == 4  && noMedal == false)
            {
                _levelBestTimeDescription_Localized.SetKey(TIME_STRING_BEST);
            }
            else
            {
                _levelBestTimeDescription_Localized.SetKey(TIME_STRING_NO_MEDAL_SIDEQUEST);
                timeMedalString = timeNoMedalString;
            }
            _crystalHolderFilled.SetActive(false);
            _crystalHolder.SetActive(true);

            _crystalHolderFilledImage.sprite = _crystalSpriteSidequestFilled;
            _crystalHolderEmptyImage.sprite = _crystalSpriteSidequestEmpty;

            _crystalStateCaptionText_Localized.SetKey(CRYSTAL_CAPTION_SIDEQUEST);

        }

        // Assigned after the branch above, so the possibly swapped string is the one displayed.
        _levelBestTime.text = timeMedalString;
        _levelBestTimeNoMedalText.text = timeNoMedalString;

        


        if (devTime != null)
        {
            // Treats currentMedalTime as milliseconds and does not zero-pad: 83450 gives "83450
            // (1:23:45)" and 61005 gives "61005 (1:1:0)".
            devTime.text = $"{_currentLevel.levelCompletion.currentMedalTime} ({(int)(_currentLevel.levelCompletion.currentMedalTime / 60000)}:{(int)((_currentLevel.levelCompletion.currentMedalTime % 60000) / 1000)}:{(int)((_currentLevel.levelCompletion.currentMedalTime % 1000) / 10)})";
            devStamp.SetActive(_currentLevel.levelCompletion.devBuildCompleted);
        }
        
        

        if (fromStore == false)
        {
            if(_currentLevel.isSidequest == true)
            {
                _crystalHolder.SetActive(false);
            }
            _emptyFrameFiller.SetActive(true);


            // Sets the holder's final visibility after the sidequest step above. It shows only
            // when the medal is visible and currentMedalLevel is 4 or less, so level 5 hides the
            // holder even though the branch below marks the crystal found.
            _crystalHolder.SetActive(medalVisible && (_currentLevel.levelCompletion.currentMedalLevel <= 4));


            // Medal levels 4 and 5 count as crystal found; every other level counts as not found.
            if (_currentLevel.levelCompletion.currentMedalLevel == 4)
            {
                _crystalHolderFilled.SetActive(true);
                _crystalHolderFilledImage.color = standardColor;
                _crystalStateCaptionText.color = standardColor;

                _crystalStateDescriptionText_Localized.SetKey(CRYSTAL_FOUND);
            }
            else if (_currentLevel.levelCompletion.currentMedalLevel == 5)
            {
                
                _crystalHolderFilled.SetActive(true);
                _crystalHolderFilledImage.color = standardColor;
                _crystalStateCaptionText.color = standardColor;

                _crystalStateDescriptionText_Localized.SetKey(CRYSTAL_FOUND);
            }
            else 
            {
                _crystalHolderFilled.SetActive(false);

                _crystalStateDescriptionText_Localized.SetKey(CRYSTAL_NOT_FOUND);
            }

        }
        else
        {
            // In the store view, price and description replace the frame filler and the crystal
            // holder is hidden.
            _emptyFrameFiller.SetActive(false);
            _levelStorePrice.gameObject.SetActive(true);
            _levelStoreDescription.gameObject.SetActive(true);

            _crystalHolder.SetActive(false);

            _levelBestTimeNoMedalText_Localized.SetKey(TIME_STRING_NO_MEDAL);
        }

        _timesAnimator.ShowFromHidden();

        // Runs last, so test rooms show no stars whatever was set above.
        if (level.levelInfo.testRoom == true)
        {
            SetDifficultyStars(0);
        }
        
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ResetState()
    {
        // Only some references are null-checked here; the others must be assigned for ResetState
        // to finish.
        if(_panelLevelNormal != null)
        _panelLevelNormal.SetActive(true);

        if (_panelLevelSidequest != null)
        _panelLevelSidequest.SetActive(false);
        
        if (_levelPreviewImage != null)
            _levelPreviewImage.sprite = null;

        _levelNameText.text = "";
        _levelBestTime.text = "";

        _levelBestTimeDescription_Localized.SetKey(TIME_STRING_NO_MEDAL);

        _bestTimeHolder.SetActive(false);
        _bestTimeEmptyHolder.SetActive(true);

        if (_levelMedal != null)
        _levelMedal.gameObject.SetActive(false);

        _levelBestTimeNoMedalText.text = "";

        SetDifficultyStars(0);

        _emptyFrameFiller.SetActive(true);
        _levelStorePrice.gameObject.SetActive(false);
        _levelStoreDescription.gameObject.SetActive(false);
        _crystalHolder.SetActive(false);
        _levelEnvironmentNameText.text = "";

        _medalInfoHolder.SetActive(false);
        _medalLockHolder.SetActive(false);

        _crystalLock.SetActive(false);
        _timesLock.SetActive(false);
        _insightLock.SetActive(false);

        if(_insightAniamtor != null)
        _insightAniamtor.Hide();

        if(_crystalAnimator != null)
        _crystalAnimator.Hide();

        if(_timesAnimator != null)
        _timesAnimator.Hide();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string StyleMedalTime(string time, bool achieved)
    {
        // Earned times are tinted with standardColor. Unearned ones drop to alpha 40 hex, and the
        // closing tag restores FF so following text is not left faded. An earned time T becomes
        // "<color=#hex>( T )</color>".
        string startHighlight = achieved ? $"<color=#{ColorUtility.ToHtmlStringRGB(standardColor)}>" : "<alpha=#40>";
        string endHighlight = achieved ? "</color>" : "<alpha=#FF>";
        return $"{startHighlight}( {time} ){endHighlight}";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator RevealLockedElements( bool skipInitalDelay)
    {
        // A pending profile integrity check stops the reveal before any lock is touched.
        if(ProfileDataManager.Instance != null && ProfileDataManager.Instance.PendingDataIntegrityCheck)
        {
            yield break;
        }

        // Lock states are read before all three locks are hidden, so only locks that were active
        // can come back.
        bool crystalLocked = _crystalLock.activeSelf;
        bool timesLocked = _timesLock.activeSelf;
        bool insightLocked = _insightLock.activeSelf;

        _crystalLock.SetActive(false);
        _timesLock.SetActive(false);
        _insightLock.SetActive(false);

        var environmentTags = _currentLevel.levelInfo.environmentTag;

        // True when the first environment tag equals the face_2nd_area tag name; the thresholds
        // below apply only then.
        bool faceSecondAreaEnvironment = environmentTags != null && environmentTags[0] == LevelTags.LevelTag(LevelTagType.EnvTag, "face_2nd_area").Name;
        

        if (crystalLocked)
        {
            int numberOfUnlocks = _currentLevel.levelCompletion.GetColletibleOverrideTitlescreenQualifier((int)LevelData.LevelCompletion.TitlescreenQualifierFlags.Crystals);
            
            // In that environment, slots below 3 need at least 3 crystal unlocks. Otherwise yield
            // break ends the whole coroutine, and the times and insight locks stay hidden too.
            if(faceSecondAreaEnvironment == true && numberOfUnlocks < 3  && _currentLevel.Slot < 3 )
            {
                yield break;
            }
            else
            {
                _crystalLock.SetActive(true);
                // Waits the lock's own transition delay before animating the section in, so
                // reveals play one after another.
                yield return new WaitForSeconds(_crystalLock.GetComponent<UITransitionBase>().inDelay);
                _crystalAnimator.ShowFromHidden();
            }


            
        }

        if (timesLocked)
        {
            // Shard and medal counts are summed; a total below 6 in that environment and slot
            // range ends the coroutine.
            int flags = _currentLevel.levelCompletion.GetColletibleOverrideTitlescreenQualifier((int)LevelData.LevelCompletion.TitlescreenQualifierFlags.Shards) + _currentLevel.levelCompletion.GetColletibleOverrideTitlescreenQualifier((int)LevelData.LevelCompletion.TitlescreenQualifierFlags.Medals);
            if(faceSecondAreaEnvironment == true && flags < 6  && _currentLevel.Slot < 3 )
            {
                yield break;
            }
            else
            {
                _timesLock.SetActive(true);
                yield return new WaitForSeconds(_timesLock.GetComponent<UITransitionBase>().inDelay);
                _timesAnimator.ShowFromHidden();
            }
        }

        if (insightLocked)
        {
            int numberOfUnlocks = _currentLevel.levelCompletion.GetColletibleOverrideTitlescreenQualifier((int)LevelData.LevelCompletion.TitlescreenQualifierFlags.InsightLevel);
            // Insight unlocks use the same threshold of 6.
            if(faceSecondAreaEnvironment == true && numberOfUnlocks < 6  && _currentLevel.Slot < 3 )
            {
                yield break;
            }
            else
            {
                _insightLock.SetActive(true);
                yield return new WaitForSeconds(_insightLock.GetComponent<UITransitionBase>().inDelay);
                _insightAniamtor.ShowFromHidden();
            }

        }

        yield break;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator RevealLockedElements_HINTS(bool skipInitalDelay)
    {
        if(ProfileDataManager.Instance != null && ProfileDataManager.Instance.PendingDataIntegrityCheck)
        {
            yield break;
        }

        // Only the times lock is considered here; the crystal and insight locks are hidden and not
        // restored.
        bool timesLocked = _timesLock.activeSelf;

        _crystalLock.SetActive(false);
        _timesLock.SetActive(false);
        _insightLock.SetActive(false);


        if (timesLocked)
        {
            int flags = _currentLevel.levelCompletion.GetColletibleOverrideTitlescreenQualifier((int)LevelData.LevelCompletion.TitlescreenQualifierFlags.Shards) + _currentLevel.levelCompletion.GetColletibleOverrideTitlescreenQualifier((int)LevelData.LevelCompletion.TitlescreenQualifierFlags.Medals);
            // Unlike RevealLockedElements, this threshold applies in every environment: slots
            // below 3 with fewer than 6 shard plus medal unlocks keep the times lock hidden.
            if( flags < 6  && _currentLevel.Slot < 3 )
            {
                yield break;
            }
            else
            {
                _timesLock.SetActive(true);
                yield return new WaitForSeconds(_timesLock.GetComponent<UITransitionBase>().inDelay);
                _timesAnimator.ShowFromHidden();
            }
        }

        
        yield break;
    }

}
