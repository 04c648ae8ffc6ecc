/*
 * Declares the inspector references and shared state that the other PlayerUI parts read and write.
 * It subscribes to death and kill events while enabled and runs the death fade. The material
 * property IDs declared here are filled in by Setup. uiCards maps each PlayerCard to its on-screen
 * UICard.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class PlayerUI : MonoBehaviour
{
	public Camera hudCam;

	[Header("Timer")]
	public GameObject timerHolder;
	public TextMeshPro timerText;
	public TextMesh moneyText;
	public int lastMoney = -1;

	[Header("Portrait")]
	public Renderer portraitRenderer;
	public Material portraitMat;
	public int portraitTextureMaterialPropID;
	public bool isHuman;
	public bool isUsingBoost;

	public Texture2D humanPortrait;
	public Texture2D mechPortrait;
	public PlayerUIPortrait portraitUI;

	[Header("Card stuff")]
	public PlayerUICardHUD cardHUDUI;

	[Header("Health Bar")]
	public Renderer healthBarRenderer;
	public Material healthBarMat;
	public int healthBarMaterialPropID;
	public Animation healthFXAnimation;
	public ParticleSystem healthFXParticles;

	[Header("Boost Bar")]
	public Renderer boostBarRenderer;
	public Material boostBarMat;
	public int boostBarMaterialPropID;
	public GameObject boostBarHolder;

	[Header("Holder Objects")]
	public GameObject UIHolder;
	public GameObject UICardHolder;

	[Header("Crosshair")]
	public Transform crosshair;
	/// <summary>
	/// Replaced in Setup by the crosshair transform's current scale.
	/// </summary>
	public Vector3 crosshairStartScale = new Vector3(0.6f, 0.6f, 0.6f);
	public Material crosshairMat;
	public int crosshairTextureMaterialPropID;
	public Texture2D crosshairHuman;
	public Texture2D crosshairMech;
	public SpringVector3 crosshairSpring;
	public SpringVector3 crosshairOverheatIndicatorSpring;
	public Vector3 _crosshairOverheatStartScale;
	public Transform crosshairOverheatIndicator;

	[Header("Death")]
	public GameObject deathOverlay;
	public Renderer deathOverlayRenderer;
	public Material deathOverlayMat;
	public int deathOverlayMaterialPropID;
	/// <summary>
	/// Start value for DieRoutine's fade; it is set to 1 when the fade ends.
	/// </summary>
	public float deathAmount = 0f;	//for the overlay, 0 - 1
	public float targetDeathAmount = 0f;

	//"you are dead" screen
	public GameObject deadOverlay;
	public Material deadOverlayMat;
	public int deadOverlayMaterialPropID;

	//curse stuff
	public Renderer curseOverlay;
	public Material curseOverlayMat;
	public int curseOverlayMaterialPropID;
	public float curseTimer = 0f;
	/// <summary>
	/// Seconds the curse overlay takes to fade out after OnCurse.
	/// </summary>
	public float curseScrollTime = 0.25f;

	//kill confirmed
	public Renderer killConfirmOverlay;
	public Material killConfirmOverlayMat;
	public int killConfirmMaterialPropID;
	public float killConfirmTimer = 0f;
	/// <summary>
	/// Seconds the kill-confirm overlay takes to fade out after OnKillConfirmed.
	/// </summary>
	public float killConfirmScrollTime = 2f;

	//shockwave from zap/shocker
	public Renderer shockerOverlay;
	public Material shockerOverlayMat;
	public int shockerOverlayMaterialPropID;
	/// <summary>
	/// Spring-driven each frame in Update; -1 is written when the shocker is turned off.
	/// </summary>
	public float shockerCurrentValue = 0f;
	public SpringFloat shockerOverlaySpring;

	//telefrag
	public Renderer telefragOverlay;
	public Material telefragOverlayMat;
	public int telefragOverlayMaterialPropID;
	public float telefragCurrentValue = 0f;
	public SpringFloat telefragOverlaySpring;
	/// <summary>
	/// The telefrag state from the previous SetTelefragUI call, used to push or pop the music layer
	/// only when the state changes.
	/// </summary>
	public bool wasTelefragging = false;

	//boost fatigue
	public Renderer boostOverlay;
	public Material boostOverlayMat;
	public int boostOverlayMaterialPropID;
	public float boostAmount = 0f;	//for the overlay, 0 - 1
	public float targetBoostAmount = 0f;
	public ParticleSystem boostParticles;
	/// <summary>
	/// boostAmount must exceed this before boost particles play.
	/// </summary>
	public const float BOOST_PARTICLE_THRESHOLD = 0.95f;

	[Header("Weapon Warnings")]
	public GameObject warningLowHealth;
	public int warningLowHealthThreshold = 35;
	public GameObject warningBeamLock;

	[Header("Weapon Reload")]
	public Renderer weaponReloadBarRenderer;
	public Material weaponReloadBarMat;
	public int weaponReloadMaterialPropID;

	//weapon overheat bar
	public Renderer weaponOverheatBarRenderer;
	public Material weaponOverheatBarMat;
	public int weaponOverheatMaterialPropID;

    [Header("Demon Counter")]
    public GameObject demonCounterHolder;
    public SpringVector3 demonCounterSpring;
    public Vector3 demonCounterSpringForce;
    public TextMeshPro demonCounterTitleText;
    public TextMeshPro demonCounterNumberText;
    /// <summary>
    /// Raised by OnGotKill up to KILL_COMBO_MAX and reset by UpdateDemonCounter; it sets the
    /// kill-confirm pitch.
    /// </summary>
    public int _killCombo = 0;
    /// <summary>
    /// Kept in the range 0–255 by OnGotKill.
    /// </summary>
    public int _kills = 0;
    public bool playKillComboSfx = true;
    public bool playKillConfirmSFX = true;

	public const string SFX_KILL_CONFIRM = "KILL_CONFIRM";
	public const string SFX_KILL_FINAL = "KILL_FINAL";

	/// <summary>
	/// Window in seconds after a kill during which the next kill raises the combo.
	/// </summary>
	public const float KILL_COMBO_WINDOW = 0.15f;

	public const float KILL_COMBO_PITCH_INITIAL = 1.0f;
	public const float KILL_COMBO_PITCH_ADD = 2.0f;
	public const int KILL_COMBO_MAX = 16;

	public const float KILL_CONFIRM_BUFFER = 0.11f;
	public float _killConfirmTimer = 0f;
	public float _killComboTimer = 0f;
	/// <summary>
	/// The demon count from the previous UpdateDemonCounter call, used to tell whether the count
	/// dropped.
	/// </summary>
	public int _lastDemonCount = 0;
	/// <summary>
	/// Set by OnGotKill and cleared by UpdateDemonCounter, so a count drop extends the combo only
	/// when a kill came in between.
	/// </summary>
	public bool _killConfirmed = false;

    //ability icons
    public UIAbilityIndicator_Zipline _ziplineIndicator;
	public UIAbilityIndicator _telefragIndicator;
    public UIAbilityIndicator_Fireball _fireballIndicator;

	//respawn
	public GameObject resurrectIndicatorHolder;
	public Image[] restartIndicatorBars;
	/// <summary>
	/// Built in Setup from restartIndicatorBars, one material per bar at the same index.
	/// </summary>
	public Material[] _restartIndicatorMats;
	public int _restartIndicatorMaterialPropID;
	public GameObject restartIndicatorHolder;
	public TextMeshProUGUI restartIndicatorText;
	public TextMeshProUGUI redEscaped;
	public TextMeshProUGUI failure;

    public AxKLocalizedText failure_Localized;


    //BOSS STUFF
    public BossUI bossUI;

	//bootup
	public UIScreenFader screenFader;

	public GameObject[] disabledDuringRecordMode;
	public bool _recordMode = false;

    public PlayerOverlayUI _playerOverlayUI;

	//card ui pool
	public const int UICardPoolSize = 7;
	public UICardPool _uiCardPool;

	public StringBuilder timerBuilder;

	public bool _lastShockerState;
	public bool _cursed;
	public float shakePortraitUpdateTime;
	public float shakePortraitUpdateTimer;
	public Coroutine uiEase;
	public float crosshairOverheatIndicatorScaleFactor;

	//beam indicators
	public GameObject beamIndicatorTemplate;
	public UIBeamIndicator[] beamIndicators;
	public ForcefieldWeapon[] shockWeapons;

	//damage indicators
	public GameObject damageIndicatorTemplate;
	public GameObject[] damageIndicators;
	/// <summary>
	/// This array and damageIndicatorMats are indexed in step with damageIndicators, one entry per
	/// indicator.
	/// </summary>
	public Coroutine[] damageIndicatorRoutines;
	public Material[] damageIndicatorMats;
	public int damageIndicatorMaterialPropID;
	/// <summary>
	/// Index chosen by the last RequestDamageIndicator call; the next pick is moved off it.
	/// </summary>
	public int lastDamageIndicatorIndex;
	public const int NUM_DAMAGE_INDICATORS = 6;
	public const float DAMAGE_INDICATOR_ACTIVE_TIME = 2f;

	//ui cards
	public GameObject uiCardPrefab;
	/// <summary>
	/// Owns the spawned UICard objects; entries are destroyed when removed or cleared.
	/// </summary>
	public Dictionary<PlayerCard, UICard> uiCards = new Dictionary<PlayerCard, UICard>();
	public Transform[] uiCardHandPositions;
	public Transform uiCardDeckPosition;
	/// <summary>
	/// World-space spacing between stacked cards in the deck and discard piles.
	/// </summary>
	public float uiCardDeckElementHeight;
	public Transform uiCardDiscardPosition;

    public void OnEnable()
	{
		// Each subscription here is removed in OnDisable, so a disabled UI gets no death or kill
		// events.
		EventManager.AddListenerOneArg<bool>(EventType.PLAYER_DEAD, ToggleDeadOverlay);

		EventManager.AddListener(EventType.GOT_KILL, OnGotKill);
		EventManager.AddListener(EventType.KILL_CONFIRMED, OnKillConfirmed);
    }

	public void OnDisable()
	{
		EventManager.RemoveListenerOneArg<bool>(EventType.PLAYER_DEAD, ToggleDeadOverlay);

		EventManager.RemoveListener(EventType.GOT_KILL, OnGotKill);
		EventManager.RemoveListener(EventType.KILL_CONFIRMED, OnKillConfirmed);
    }

	public void OnDestroy()
	{
	}

    public Camera Cam
	{
		get
		{
			return hudCam;
		}
	}

    /// <summary>
    /// Shakes the portrait, then fades the dead overlay from deathAmount to 1 over 1.5 s.
    /// SetDeadOverlayAmount halves the value, so the shader reaches 0.5. deathAmount is left at 1,
    /// so a later run starts from full.
    /// </summary>
    public IEnumerator DieRoutine()
    {
        //player died
        if (this.portraitUI != null)
        {
            this.portraitUI.ShakePortrait(UnityEngine.Random.onUnitSphere, 10f);
        }
        ShakeCrosshair(10f);

        //slowly change death overlay status
        float dieTimer = 0f;
        float dieTime = 1.5f;

        this.targetDeathAmount = 1f;

        while (dieTimer < dieTime)
        {
            dieTimer += Time.deltaTime;

            SetDeadOverlayAmount(Mathf.Lerp(this.deathAmount, targetDeathAmount, dieTimer / dieTime));

            yield return null;
        }

        this.deathAmount = 1f;
    }
}
