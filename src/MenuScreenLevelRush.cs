/*
 * Runs the level rush selection screen. Each LevelRushImage pairs a rush's artwork with its
 * button, and each call to its Update eases the art between its out, in and selected positions and
 * animates the button's glitch reveal. OnSelectRush marks one image selected, highlights its
 * button, puts the screen into the Selected state that eases the info panel in, and picks the info
 * text key from the rush type and heaven mode. The heaven and shuffle toggles store their choices,
 * and StartLevelRush passes them to LevelRush before starting the rush and opening the Level
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class MenuScreenLevelRush : MenuScreen
{
    public Transform leaderboardsTransform;
    /// <summary>
    /// SmoothDamp velocity for the leaderboard panel, carried from frame to frame.
    /// </summary>
    public Vector3 m_leaderboardsVel;
    public Transform leaderboardsIn;
    public Transform leaderboardsOut;
    public LeaderboardsAndLevelInfo leaderboardsRef;

    public Image redImage;
    public MenuButtonHolder redButton;
    public Transform redTransitionOutPoint, redTransitionInPoint;
    public Transform redSelectedPoint;
    
    public Image yellowImage;
    public MenuButtonHolder yellowButton;
    public Transform yellowTransitionOutPoint, yellowTransitionInPoint;
    public Transform yellowSelectedPoint;

    public Image violetImage;
    public MenuButtonHolder violetButton;
    public Transform violetTransitionOutPoint, violetTransitionInPoint;
    public Transform violetSelectedPoint;

    public Image heavenImage;
    public MenuButtonHolder heavenButton;
    public Transform heavenTransitionOutPoint, heavenTransitionInPoint;
    public Transform heavenSelectedPoint;

    public Image mikeyImage;
    public MenuButtonHolder mikeyButton;
    public Transform mikeyTransitionOutPoint, mikeyTransitionInPoint;
    public Transform mikeySelectedPoint;

    public Button startButton;
    
    public TorvaBexLocalizedText infoText;
    public TorvaBexLocalizedText titleText;

    public Transform infoHolder, infoHolderEaseIn, infoHolderEaseOut;
    public Vector3 infoHolderVel;

    public RawImage heavenBackground;
    public RawImage hellBackground;

    public CanvasGroup buttonGroup;

    public Toggle heavenToggle;
    public Toggle hellToggle;
    public Image hellToggleLockedIcon;

    public Button startRushButton;

    public Toggle shuffleToggle;
    public bool m_shuffleLevels;

    public LevelRush.LevelRushType m_levelRushType;
    /// <summary>
    /// The rush last chosen in OnSelectRush.
    /// </summary>
    public LevelRush.LevelRushType _lastSelectedRushType;

    public Color m_heavenBackgroundColor;
    public Color m_hellBackgroundColor;

    public bool m_stateInit;

    public ScreenState m_state;

    /// <summary>
    /// Only Selected has any behaviour in SetState and Update.
    /// </summary>
    public enum ScreenState
    {
        Selected,
        EasingIntoSelected,
        EasingOutFromSelected
    }

    public LevelRushImage[] m_levelRushImages;

    public bool m_heavenMode;

    [System.Serializable]
    public class LevelRushImage
    {
        public Image image;
        public Transform outPos, inPos, selectedPos;
        public MenuButtonHolder button;

        public LevelRush.LevelRushType rushType;

        /// <summary>
        /// True while the art travels to its in position; cleared once it arrives.
        /// </summary>
        public bool m_easeIn;
        public Vector3 m_vel;
        public Vector3 m_scaleVel;

        public bool m_reveal;
        /// <summary>
        /// Time since the last reveal change, advanced on every call to Update.
        /// </summary>
        public float m_revealTime;
        public float m_revealVel;

        public bool m_selected;

        /// <summary>
        /// Noise input advancing 0.1 per second, shared by the ease-in and the selected jitter.
        /// </summary>
        public float m_perlinOffset;

        public void Reset()
        {
            image.transform.position = outPos.position;
            image.transform.localScale = outPos.localScale;

            m_easeIn = false;
            m_vel = Vector3.zero;
            m_scaleVel = Vector3.zero;

            m_reveal = false;
            m_revealTime = 0.0f;
            m_revealVel = 0.0f;

            m_selected = false;
        }

        public void EaseIn(System.Action<string> readyCallback = null)
        {
            m_easeIn = true;
            m_reveal = true;
            m_revealTime = 0.0f;

            button.RectToCornersBottomRight(null);

            // The art jumps straight to its in position; Update then only tracks the small noise
            // offset until it settles and re-enables the button.
            image.transform.position = inPos.position;
            image.transform.localScale = inPos.localScale;

            button.ButtonRef.Select();
            // The button stays non-interactable until the ease-in finishes in Update.
            button.ButtonRef.interactable = false;
        }

        public void EaseOut()
        {
            m_easeIn = false;

            // The button becomes clickable again only when RectToCornersBottomRight calls back.
            button.RectToCornersBottomRight(() =>
            {
                button.ButtonRef.interactable = true;
            });
        }

        public void SetSelected(bool selected)
        {
            m_selected = selected;

            if(selected)
            {
                // A selected rush's button cannot be clicked again.
                button.ButtonRef.interactable = false;
            }
            else
            {
                button.ButtonRef.interactable = true;
            }
        }

        public void SetRevealed(bool reveal, bool instant)
        {
            // Only a change of state restarts the reveal; asking for the current state does
            // nothing, even with instant set.
            if (reveal != m_reveal)
            {
                m_reveal = reveal;
                m_revealTime = 0.0f;
                m_revealVel = 0.0f;
                // Instant changes apply the end result now: a revealed button shows with no glitch
                // offset and maximum details offsets, and a hidden one is switched off. Otherwise
                // Update animates the change.
                if (instant)
                {
                    if (m_reveal)
                    {
                        button.gameObject.SetActive(true);
                        if (button._perlinGlitch)
                            button._perlinGlitch.xOffset = 0;
                        button._detailsOffset = float.MaxValue;
                        button.lastDetailsOffset = float.MaxValue;
                    }
                    else
                        button.gameObject.SetActive(false);
                }
            }
        }

        public void Init(bool reveal)
        {
            m_reveal = reveal;
            m_revealVel = 0.0f;
            // Hidden buttons start switched off; revealed ones start on with their details offsets
            // maxed.
            if (!reveal)
            {
                button.gameObject.SetActive(false);
                button._detailsOffset = float.MaxValue;
                button.lastDetailsOffset = float.MaxValue;
                m_revealTime = 100.0f;
            }
            else
            {
                m_revealTime = 0.0f;

                button.gameObject.SetActive(true);
                
                button._detailsOffset = float.MaxValue;
                button.lastDetailsOffset = float.MaxValue;
            }
        }

        public void Update()
        {
            m_perlinOffset += Time.deltaTime * 0.1f;

            if (m_easeIn)
            {
                    // PerlinNoise returns roughly 0 to 1, so this gives about -0.475 to -0.438,
                    // which times 50 is an x target of about -23.75 to -21.9.
                    float xOffset = Mathf.Clamp(Mathf.PerlinNoise(m_perlinOffset, 0) * 0.0366f - 0.475f, -1.0f, 0.0f);

                    image.transform.position = Vector3.SmoothDamp(image.transform.position, new Vector3(xOffset * 50, inPos.position.y, inPos.position.z), ref m_vel, 0.3f, 500.0f, Time.deltaTime);
                    image.transform.localScale = Vector3.SmoothDamp(image.transform.localScale, inPos.localScale, ref m_scaleVel, 0.4f, 50.0f, Time.deltaTime);

                    // Vector3 equality here is Unity's approximate compare. Arriving at the
                    // noise-shifted target clears m_easeIn and re-enables the button through the
                    // rect callback.
                    if (image.transform.position == new Vector3(xOffset * 50, inPos.position.y, inPos.position.z) &&
                        image.transform.localScale == inPos.localScale)
                    {
                        m_easeIn = false;

                        button.RectToCornersBottomRight(() =>
                        {
                            button.ButtonRef.interactable = true;
                        });
                    }
            }
            else
            {
                if (m_selected)
                {
                    float xOffset = Mathf.Clamp(Mathf.PerlinNoise(m_perlinOffset, 0) * 0.0366f - 0.475f, -1.0f, 0.0f);
                    float yOffset = Mathf.Clamp(Mathf.PerlinNoise(m_perlinOffset, 1) * 0.0366f - 0.475f, -1.0f, 0.0366f);

                    // Selected art is placed directly, without smoothing: y works out to about
                    // -47.5 to -43.8, and z is fixed at -600.
                    image.transform.localPosition = new Vector3(xOffset * 50, yOffset * 100, -600);
                    image.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                } else
                {
                    // Unselected art eases back to its out position and scale.
                    image.transform.position = Vector3.SmoothDamp(image.transform.position, outPos.position, ref m_vel, 0.3f, 500.0f, Time.deltaTime);
                    image.transform.localScale = Vector3.SmoothDamp(image.transform.localScale, outPos.localScale, ref m_scaleVel, 0.4f, 50.0f, Time.deltaTime);
                }
            }

            // The reveal timer advances on every call, so once any time has passed the glitch step
            // below runs.
            m_revealTime += Time.deltaTime;
            if (m_revealTime > 0.0f)
            {
                if (button._perlinGlitch)
                {
                    // Revealed buttons ease their glitch offset to 0 and hidden ones to 2000. On
                    // arrival a hidden button is switched off and a revealed one gets its details
                    // offsets maxed.
                    float target = 2000.0f;
                    if (m_reveal)
                        target = 0.0f;
                
                    button._perlinGlitch.xOffset = Mathf.SmoothDamp(button._perlinGlitch.xOffset, target, ref m_revealVel, 0.3f, 5000.0f, Time.deltaTime);
                    if (button._perlinGlitch.xOffset == target)
                    {
                        if(!m_reveal)
                            button.gameObject.SetActive(false);
                        else
                        {
                            button._detailsOffset = float.MaxValue;
                            button.lastDetailsOffset = float.MaxValue;
                        }
                    }
                }
            }
        }
    }

    public void SetState(ScreenState newState)
    {
        // Acts only on a change; entering Selected snaps the info panel to its eased-in point, and
        // Update's smoothing then holds it there.
        if (newState != m_state)
        {
            m_state = newState;

            switch (m_state)
            {
                case ScreenState.Selected:

                    infoHolder.transform.position = infoHolderEaseIn.position;

                    break;
            }
        }
    }

    public void Awake()
    {
        // GameProgress.instance has to exist by Awake, since the images' reveal state is read
        // here.
        InitLevelRushImages();
    }

    public void InitLevelRushImages()
    {
        m_heavenBackgroundColor = heavenBackground.color;
        m_hellBackgroundColor = hellBackground.color;

        for (int i = 0; i < m_levelRushImages.Length; ++i)
        {
            m_levelRushImages[i].Reset();
            // Each image goes back to its out position, then is revealed or hidden according to
            // saved progress.
            m_levelRushImages[i].Init(GameProgress.instance.IsHeavenRushRevealed(m_levelRushImages[i].rushType));
        }
    }

    public void FindButtonToHighlight(LevelRush.LevelRushType lastSelectedRushType)
    {
        for (int i = 0; i < m_levelRushImages.Length; ++i)
        {
            // If several images share the type, the last one's button ends up selected.
            if(m_levelRushImages[i].rushType == lastSelectedRushType)
            {
                m_levelRushImages[i].button.ButtonRef.Select();
            }
        }
    }

    public override void OnSetVisible(bool animate)
    {
        base.OnSetVisible(animate);

        // The heaven rush is forced to revealed before the reveal states are synced instantly,
        // without animation.
        GameProgress.instance.ForceRevealHeavenRush();

        foreach (var revealableButton in m_levelRushImages)
        {
            revealableButton.SetRevealed(GameProgress.instance.IsHeavenRushRevealed(revealableButton.rushType), true);
        }
    }

    public void Update()
    {
        // A local copy of the velocity goes through SmoothDamp and is stored back afterwards.
        Vector3 tempVel = m_leaderboardsVel;

        // The panel eases toward the in or out point depending on the leaderboard's in-bound
        // state, with 0.3 seconds of smoothing and at most 500 units per second.
        if (!leaderboardsRef.GetInBoundState())
            leaderboardsTransform.position = Vector3.SmoothDamp(leaderboardsTransform.position, leaderboardsOut.position, ref tempVel, 0.3f, 500.0f, Time.deltaTime);
        else
            leaderboardsTransform.position = Vector3.SmoothDamp(leaderboardsTransform.position, leaderboardsIn.position, ref tempVel, 0.3f, 500.0f, Time.deltaTime);

        m_leaderboardsVel = tempVel;

        // A button whose glitch offset is exactly 0, meaning fully revealed, has its vanish jiggle
        // time reset every frame.
        if(redButton._perlinGlitch)
            if(redButton._perlinGlitch.xOffset == 0.0f)
                redButton.m_vanishJiggleTime = 0.0f;
        if(yellowButton._perlinGlitch)
            if(yellowButton._perlinGlitch.xOffset == 0.0f)
                yellowButton.m_vanishJiggleTime = 0.0f;
        if (violetButton._perlinGlitch)
            if(violetButton._perlinGlitch.xOffset == 0.0f)
                violetButton.m_vanishJiggleTime = 0.0f;
        if (heavenButton._perlinGlitch)
            if(heavenButton._perlinGlitch.xOffset == 0.0f)
                heavenButton.m_vanishJiggleTime = 0.0f;
        if (mikeyButton._perlinGlitch)
            if(mikeyButton._perlinGlitch.xOffset == 0.0f)
                mikeyButton.m_vanishJiggleTime = 0.0f;

        switch (m_state)
        {
            case ScreenState.Selected:

                tempVel = infoHolderVel;

                infoHolder.transform.position = Vector3.SmoothDamp(infoHolder.transform.position, infoHolderEaseIn.position, ref tempVel, 0.4f, 500.0f, Time.deltaTime);

                infoHolderVel = tempVel;

                break;
        }
    }

    public void OnSelectRush(LevelRush.LevelRushType levelRushType)
    {
        // Order matters here: the images are flagged first, then the button is highlighted, the
        // state set and the text updated.
        _lastSelectedRushType = levelRushType;

        for (int i = 0; i < m_levelRushImages.Length; ++i)
        {
            if(m_levelRushImages[i].rushType == levelRushType)
            {
                m_levelRushImages[i].SetSelected(true);
            } else
            {
                m_levelRushImages[i].SetSelected(false);
            }
        }

        m_levelRushType = levelRushType;

        // Each case only highlights the button of its own type; a type outside these five
        // highlights nothing but still sets the state and the text.
        switch (levelRushType)
        {
            case LevelRush.LevelRushType.AllRed:

                OnSelectRush_Red();

                break;

            case LevelRush.LevelRushType.AllYellow:

                OnSelectRush_Yellow();

                break;

            case LevelRush.LevelRushType.AllViolet:

                OnSelectRush_Violet();

                break;

            case LevelRush.LevelRushType.All:

                OnSelectRush_White();

                break;

            case LevelRush.LevelRushType.OffTheRails:

                OnSelectRush_Mikey();

                break;
        }

        SetState(ScreenState.Selected);

        SetInfoText();
    }

    public void SetInfoText()
    {
        // The key starts as the OffTheRails one. Violet, Yellow and All get their own keys, and
        // every other type falls back to the red keys, each with a heaven variant when heaven mode
        // is on.
        infoText.localizationKey = "Interface/RUSH_TEXT_MIKEY";

        if (m_levelRushType != LevelRush.LevelRushType.OffTheRails)
        {
            if (m_levelRushType == LevelRush.LevelRushType.AllViolet)
            {
                infoText.localizationKey = m_heavenMode ? "Interface/RUSH_TEXT_VIOLET_HEAVEN" : "Interface/RUSH_TEXT_VIOLET";
            }
            else
            {
                if (m_levelRushType == LevelRush.LevelRushType.AllYellow)
                {
                    infoText.localizationKey = m_heavenMode ? "Interface/RUSH_TEXT_YELLOW_HEAVEN" : "Interface/RUSH_TEXT_YELLOW";
                }
                else if (m_levelRushType == LevelRush.LevelRushType.All)
                {
                    infoText.localizationKey = m_heavenMode ? "Interface/RUSH_TEXT_WHITE_HEAVEN" : "Interface/RUSH_TEXT_WHITE";
                }
                else
                {
                    infoText.localizationKey = m_heavenMode ? "Interface/RUSH_TEXT_RED_HEAVEN" : "Interface/RUSH_TEXT_RED";
                }
            }
        }

        infoText.Init();

        // The five listed types are localized; any other, such as RedRush, keeps the red key but
        // only logs a warning.
        if (m_levelRushType == LevelRush.LevelRushType.OffTheRails)
        {
            infoText.Localize();
        }
        else
        {
            if (m_levelRushType == LevelRush.LevelRushType.AllRed)
            {
                infoText.Localize();
            }
            else
            {
                if (m_levelRushType == LevelRush.LevelRushType.AllViolet)
                {
                    infoText.Localize();
                }
                else
                {
                    if (m_levelRushType == LevelRush.LevelRushType.AllYellow || m_levelRushType == LevelRush.LevelRushType.All)
                    {
                        infoText.Localize();
                    }
                    else
                    {
                        Debug.LogWarning("~~~ something went wrong. unhandled case");
                    }
                }
            }
        }
    }

    public void OnSelectRush_Red()
    {
        FindButtonToHighlight(LevelRush.LevelRushType.AllRed);
    }

    public void OnSelectRush_Yellow()
    {
        FindButtonToHighlight(LevelRush.LevelRushType.AllYellow);
    }

    public void OnSelectRush_Violet()
    {
        FindButtonToHighlight(LevelRush.LevelRushType.AllViolet);
    }

    public void OnSelectRush_White()
    {
        FindButtonToHighlight(LevelRush.LevelRushType.All);
    }

    public void OnSelectRush_Mikey()
    {
        FindButtonToHighlight(LevelRush.LevelRushType.OffTheRails);
    }

    public void OnNavBack()
    {
        infoHolder.transform.position = infoHolderEaseOut.position;

        MenuManager.instance.ChangeScreen(MenuManager.Screens.Select, true, false);
    }

    public void OnHardModeToggle(bool val)
    {
        // The mode is stored both here and in the static GameManager.heavenMode.
        m_heavenMode = val;
        GameManager.heavenMode = val;

        // If the current rush type belongs to an image, it is selected again so the info text
        // switches to the matching heaven or normal key.
        for (int i = 0; i < m_levelRushImages.Length; ++i)
        {
            if (m_levelRushImages[i].rushType == m_levelRushType)
            {
                OnSelectRush(m_levelRushType);
                break;
            }
        }

        // Plays a yes or no sound, with pitch varied between 0.98 and 1.02.
        AudioManager.Main.PlaySFX(m_heavenMode ? AudioManager.SFXType.Yes : AudioManager.SFXType.No, Random.Range(0.98f, 1.02f), 1.0f);
    }

    public void OnShuffleLevelsToggle(bool val)
    {
        m_shuffleLevels = val;
    }

    public void StartLevelRush()
    {
        // Shuffle, then type with heaven mode, go to LevelRush before StartRush; the screen change
        // comes last.
        LevelRush.instance.SetShuffle(m_shuffleLevels);
        LevelRush.instance.SetLevelRushType(m_levelRushType, m_heavenMode);

        LevelRush.instance.StartRush();

        MenuManager.instance.ChangeScreen(MenuManager.Screens.Level, true, true);
    }
}
