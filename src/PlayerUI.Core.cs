/*
 * PlayerUI's core methods set up HUD material property IDs and widgets on Start, then expose
 * setters that other systems call for overlays, warnings, the timer, the demon counter, kill
 * feedback, ability indicators, health and the weapon HUD. Setup registers this component as RM.ui
 * and builds the restart-indicator material array and overlay reference that later setters rely
 * on. Kill feedback is split in two: OnGotKill grows a combo when kills land inside a short
 * window, and OnKillConfirmed plays a pitched sound and starts the kill-confirm overlay scroll
 * that Update winds down.
 */
using TMPro;
using UnityEngine;

public partial class PlayerUI
{
	public void Start()
	{
		Setup();
    }

	public void Setup()
	{
		RM.ui = this;
		isHuman = true;

		//portrait stuff
		portraitTextureMaterialPropID = Shader.PropertyToID("_MainTex");

        //crosshair stuff
        crosshairTextureMaterialPropID = Shader.PropertyToID("_MainTex");
        // Saved so SetCrosshair can restore this scale, or 1.25 times it; this overwrites the
        // inspector default.
        crosshairStartScale = crosshair.localScale;

        // isHuman was just set true, so this takes the white, start-scale branch.
        SetCrosshair();

		//health bar
		healthBarMaterialPropID = Shader.PropertyToID("_Amount");

		//boost/heat bar
		boostBarMaterialPropID = Shader.PropertyToID("_Amount");
		isUsingBoost = false;

		//curse effect
		curseOverlayMaterialPropID = Shader.PropertyToID("_Amount");
		_cursed = false;

		//kill confirmed
		killConfirmMaterialPropID = Shader.PropertyToID("_Amount");

		//damage indicators
		SetupDamageIndicators();

		//shocker overlay
		shockerOverlayMaterialPropID = Shader.PropertyToID("_Amount");

		//telefrag overlay
		telefragOverlayMaterialPropID = Shader.PropertyToID("_Amount");

		//boost overlay
		boostOverlayMaterialPropID = Shader.PropertyToID("_Amount");

		//"you are dead" screen
		deadOverlayMaterialPropID = Shader.PropertyToID("_Amount");

		//death overlay
		deathOverlayMaterialPropID = Shader.PropertyToID("_Amount");

		//weapon reload bar
		weaponReloadMaterialPropID = Shader.PropertyToID("_Amount");

		//weapon overheat bar
		weaponOverheatMaterialPropID = Shader.PropertyToID("_Amount");

		//respawn indicator
        _restartIndicatorMaterialPropID = Shader.PropertyToID("_Amount");
        _restartIndicatorMats = new Material[restartIndicatorBars.Length];

		// The material array mirrors restartIndicatorBars by index; SetRestartIndicatorAmount
		// writes through it, so both arrays must keep the same length.
		for (int i = 0; i != restartIndicatorBars.Length; i++)
		{
			_restartIndicatorMats[i] = restartIndicatorBars[i].material;
		}

        bossUI.Setup(this);

		//demon counter
		demonCounterTitleText.colorGradient = Database_Colors.instance.demonCounter;
		demonCounterNumberText.colorGradient = Database_Colors.instance.demonCounter;

		if (Manager_DifficultyScaling.instance.difficulty == Manager_DifficultyScaling.Difficulty.EASY)
		{
		    demonCounterTitleText.text = "LIVING:";
		}
		else
		{
		    demonCounterTitleText.text = "DEMONS:";
		}

		// Requires a scene object named PlayerOverlayUI. GameObject.Find returns null otherwise,
		// and the GetComponent call then fails.
		_playerOverlayUI = GameObject.Find("PlayerOverlayUI").GetComponent<PlayerOverlayUI>();
	}

    public void SetRecordMode(bool record)
	{
		_recordMode = record;

        // Record mode hides these objects, the card holder, the crosshair and the timer, and
        // leaving it shows them again.
        for (int i = disabledDuringRecordMode.Length - 1; i >= 0; i--)
		{
			disabledDuringRecordMode[i].SetActive(_recordMode == false);
		}

        UICardHolder.SetActive(_recordMode == false);
		crosshair.gameObject.SetActive(_recordMode == false);
		timerHolder.SetActive(_recordMode == false);
    }

    public void ToggleDeadOverlay(bool active)
	{
		// Passes 1 or 0; SetDeadOverlayAmount halves a positive value before it reaches the
		// shader.
		SetDeadOverlayAmount(active == true ? 1f : 0f);

		if (active == false)
		{
			UICardHolder.gameObject.SetActive(true);

			// On respawn, any overlay interaction still open is cancelled.
			if (_playerOverlayUI != null && _playerOverlayUI.IsUIInteracting == true)
			{
				_playerOverlayUI.CancelInteraction();
			}
		}
		else
		{
			// Only the renderer is hidden. curseTimer keeps counting down in Update, which
			// disables the renderer again when it ends.
			curseOverlay.enabled = false;
		}

		EventManager.ProcEvent(active == true ? EventType.PLAYER_RESPAWN_UI_SHOW : EventType.PLAYER_RESPAWN_UI_HIDE);
	}

	public void SetRestartIndicatorAmount(float amount)
	{
		for (int i = 0; i != restartIndicatorBars.Length; i++)
		{
			_restartIndicatorMats[i].SetFloat(_restartIndicatorMaterialPropID, amount);
		}
	}

    public void SetDeadOverlayAmount(float amount)
    {
		// A positive amount shows the overlay with half that value, so 1 gives 0.5. Zero or below
		// hides it and writes -1.
		if (amount > 0f)
		{
            deathOverlay.SetActive(true);
            deathOverlayRenderer.enabled = true;
			deathOverlayMat.SetFloat(deathOverlayMaterialPropID, amount * 0.5f);
		}
		else
		{
            deathOverlay.SetActive(false);
            deathOverlayRenderer.enabled = false;
			deathOverlayMat.SetFloat(deathOverlayMaterialPropID, -1f);
		}
    }

	public void SetResurrectIndicator(bool on)
	{
		resurrectIndicatorHolder.SetActive(on);
	}

	public void SetWarningBeamLock(bool on)
	{
		warningBeamLock.SetActive(on);
	}

	public void SetWarningLowHealth(bool on)
	{
		warningLowHealth.SetActive(on);
	}

	public void UpdateTimerText()
	{
        timerText.text = TheATeam.instance.GetTimerString();
	}

	public void ShowTimerText(bool show)
	{
		timerText.enabled = show;
	}

    public void UpdateDemonCounter(int count)
    {
        // delta is how many demons fewer there are than at the last call; for example, 12 then 10
        // gives 2. The combo resets if the count did not drop, or if no OnGotKill came since the
        // last call.
        int delta = _lastDemonCount - count;
        if (delta <= 0 || _killConfirmed == false)
        {
            _killCombo = 0;
        }

        demonCounterNumberText.SetText(count.ToString());

        _lastDemonCount = count;

        _killConfirmed = false;
    }

    public void OnGotKill()
    {
		// Wraps the kill count into 0–255, so 255 + 1 becomes 0.
		_kills = (_kills + 1) & 255;

        // _killComboTimer is counted down by Update, so the combo only grows when this kill comes
        // within KILL_COMBO_WINDOW (0.15 s) of the previous one. It is capped at KILL_COMBO_MAX.
        if (_killComboTimer > Mathf.Epsilon)
        {
            //kill confirmed
            if (this.playKillComboSfx == true)
            {
                Manager_Audio.instance.PlayAudioClipClamped(SFX_KILL_CONFIRM, 2f);
            }

            _killCombo = _killCombo < KILL_COMBO_MAX ? _killCombo + 1 : _killCombo;
        }

        _killComboTimer = KILL_COMBO_WINDOW;
        _killConfirmed = true;
    }

    public void OnKillConfirmed()
	{
		//special finale kill confirm
		if (Manager_Player.instance.deathTimer <= 1f)
		{
			Manager_Audio.instance.PlayAudioClip(SFX_KILL_FINAL);
		}
        else if (this.playKillConfirmSFX == true)
        {
        	// Pitch rises 0.35 per combo step from 1 and is capped at 3. For example, combo 4
        	// gives 2.4, and combo 6 would give 3.1, which is clamped to 3.
        	float pitch = Mathf.Min(3f, 1f + _killCombo * 0.35f);
            Manager_Audio.instance.PlayAudioClipPitched(SFX_KILL_CONFIRM, pitch, 2f);
        }

		_killConfirmTimer = KILL_CONFIRM_BUFFER;
	    killConfirmOverlay.enabled = true;
	    // Update fades the overlay from this full scroll time down to zero, then disables it.
	    killConfirmTimer = killConfirmScrollTime;
	}

	public void SetShockerOverlay(bool on)
	{
		if (on == true)
		{
			shockerOverlay.enabled = true;
			// Update passes shockerCurrentValue through shockerOverlaySpring every frame. Turning
			// on restarts it from 0; turning off writes -1 to the material at once.
			shockerCurrentValue = 0f;
		}
		else
		{
			shockerCurrentValue = -1f;
			shockerOverlayMat.SetFloat(shockerOverlayMaterialPropID, shockerCurrentValue);
		}
	}

	public void SetTelefragOverlay(bool on)
	{
		if (on == true)
		{
			// Same pattern as the shocker, but on starts from 0 and off writes 1.
			telefragCurrentValue = 0f;
		}
		else
		{
			telefragCurrentValue = 1f;
			telefragOverlayMat.SetFloat(telefragOverlayMaterialPropID, telefragCurrentValue);
		}
	}

    //zipline
    public void SetZiplineUI(bool active, bool targetAvailable, float amount, float amount2, float dist, Vector3 position)
    {
        _ziplineIndicator.SetIndicatorUI(active, targetAvailable, amount, amount2, dist, position);
    }

    public void SetTelefragUI(bool active, bool targetAvailable, float amount)
    {
		_telefragIndicator.SetIndicatorUI(active, targetAvailable, amount);

        // The music layer is pushed or popped only when the active state changes from the previous
        // call, so repeated calls with the same value push or pop nothing.
        if (wasTelefragging == true && active == false)
        {
            MusicDirector.instance.PopLayer();
        }
        else if (wasTelefragging == false && active == true)
        {
            MusicDirector.instance.PushLayer();
        }

        wasTelefragging = active;
    }

    public void SetFireballUI(bool active)
    {
        _fireballIndicator.SetIndicatorUI(active);
    }

    public void OnPlayerDie()
    {
        StartCoroutine(DieRoutine());
    }

	public void OnCurse()
	{
		_cursed = true;
		curseOverlay.enabled = true;
		curseTimer = curseScrollTime;
	}

    public void ShakeCrosshair(float amount)
	{
	}

	public void ShakePortraitUpdate(float amount)
	{
		// Both values are set; Update counts only the timer down to zero.
		shakePortraitUpdateTime = amount;
		shakePortraitUpdateTimer = amount;
	}

	public void SetMode(PlayerMode mode)
	{

	}

	public void SetPortrait()
	{
		if (isHuman == true)
		{
			return;
		}

		//portrait
		portraitMat.SetTexture(portraitTextureMaterialPropID, humanPortrait);

		//health bar
		healthBarMat.SetInt("_CircleType", 0);
		healthBarMat.SetInt("_RotionDirection", -1);
		healthBarMat.SetFloat("_StartOffset", 0.0f);

		isHuman = true;
	}

	public void SetCrosshair()
	{
		if (isHuman == true)
		{
			crosshairMat.SetColor("_Color", Color.white);

			crosshairSpring.SetCurrentAmount(crosshairStartScale);
			crosshair.localScale = crosshairStartScale;
		}
		else
		{	
			crosshairMat.SetColor("_Color", Database_Colors.instance.indicatorBright);

			crosshairSpring.SetCurrentAmount(crosshairStartScale  * 1.25f);
			crosshair.localScale = crosshairStartScale * 1.25f;
		}
	}

	public void SetNewHealth(int health, int maxHealth)
	{
		// Health is written as a fraction; for example, 35 of 100 gives 0.35.
		healthBarMat.SetFloat(healthBarMaterialPropID, (float)health / (float)maxHealth);
	}

	public void OnHealthUp()
	{
		healthFXAnimation.PlayQueued("UI_Health_Pickup");

		healthFXParticles.Emit(100);
	}

	public void SetNewHumanHealth(int health, int maxHumanHealth)
	{
		// The warning shows at or below warningLowHealthThreshold (35 by default); the maximum is
		// not used.
		SetWarningLowHealth(health <= warningLowHealthThreshold);
	}

	public void OnFireCard(PlayerCard card)
	{
		UpdateCardAmmo(card);
		// For limited clips, hitscan shows the live ammo count, beam shows the infinite-beam
		// symbol, and other types show the clip size. Limitless cards show no text.
		if (card.data.clipSize != CardFunctionRequirement.LIMITLESS)
		{
			switch (card.data.weaponType)
			{
				case CardWeaponType.HITSCAN:
				{
					cardHUDUI.textAmmo.SetText(card.currentAmmo.ToString());
					break;
				}
				case CardWeaponType.BEAM:
				{
					cardHUDUI.textAmmo.SetText("[ " + Database_PlayerCards.CHAR_AMMO_INF_BEAM + "s ]");
					break;
				}
				default:
				{
					cardHUDUI.textAmmo.SetText("[ " + card.data.clipSize + " ]");
					break;
				}
			}
		}
		else
		{
			cardHUDUI.textAmmo.SetText(string.Empty);
		}

		// Non-automatic cards are tinted exhausted or noRed. Automatic cards that are not
		// exhausted use noRed if advanced, otherwise the card's own color.
		if (card.data.cardTrigger != PlayerCardFireType.AUTOMATIC)
		{
			switch (card.isExhausted)
			{
				case true:
				{
					// sharedMaterial is changed, so every renderer using this material takes the
					// tint.
					cardHUDUI.weaponIconRenderer.sharedMaterial.SetColor("_TintColor", Database_Colors.instance.exhausted);
					break;
				}
				default:
				{
					cardHUDUI.weaponIconRenderer.sharedMaterial.SetColor("_TintColor", Database_Colors.instance.noRed);
					break;
				}
			}
		}
		else
		{
			if (card.isExhausted == false)
			{
				cardHUDUI.weaponIconRenderer.sharedMaterial.SetColor("_TintColor", card.data.IsAdvanced == true ? Database_Colors.instance.noRed : card.data.cardColor);
			}
			else
			{
				cardHUDUI.weaponIconRenderer.sharedMaterial.SetColor("_TintColor", Database_Colors.instance.exhausted);
			}
		}
	}

	public void OnCollectAmmo(PlayerCard card)
	{
		// The status alert is raised only when the card holds ammo.
		if (card.currentAmmo > 0)
		{
			Manager_AlertUI.instance.SetCardStatus(card);
		}
	}

	public void OnDiscardAbility(PlayerCard card)
	{
	}

	public void OnCardDiscardAbilityComplete(UICard uiCard)
	{
	    uiCard.AbilityButtonStaticAnimator.SetBool("active", true);
	    uiCard.AbilityButtonAnimator.enabled = false;
	}

	public void SetNewReloadAmount(float currentReload, float maxReload)
	{
		// Sets a global shader value as a fraction; for example, 1.5 of 3 gives 0.5.
		Shader.SetGlobalFloat("_UIReload", (float)currentReload / (float)maxReload);
	}

	public void SetNewOverheatAmount(float currentOverheat, PlayerCardData data = null)
	{
	}

	public void SetNewCardForCrosshair(PlayerCardData data)
	{
	}

	public void SetUsingBoost(bool usingBoost)
	{
	}

	public void SetNewBoost(float boost, float maxBoost)
	{
	}
}
