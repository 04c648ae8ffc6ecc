/*
 * Drives the loading screen: a row of mission dots, connecting lines, a progress bar and a
 * crosshair is laid out from the player's last map level and mission, and each Update slides a
 * progress dot between stored dot positions and advances a segment index whenever a timer passes
 * 1. LoadScene is a coroutine that loads a scene asynchronously and holds activation until
 * progress reaches 0.9, and optionally until a minimum time has passed. It then waits for game
 * data and for the conversation to settle, unloads other scenes and hides the screen through
 * SetVisible. m_timer and m_levelIndex are shared between Start, SetUpMissionProgressBar and
 * Update, so Update relies on one of the first two having set a usable index. SetLoadingType
 * switches the visible widgets, background colour and tips for the three loading kinds.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

public class MenuScreenLoading : MenuScreen
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start()
	{
		// Start branches on the saved map level: zero or below hides every progress widget,
		// otherwise the bar is built from that level's data and the active conversation's mission.
		PlayerData playerData = Globals.GetPlayerData();
		if (playerData.LastMapLevel > 0)
		{
			Conversation conversation = GlobalScripts.Main.GetConversation();
			this.currentMissionIdicator.SetActive(false);
			LevelData levelData = Globals.GetLevelData(playerData.LastMapLevel, false);
			// The mission is looked up by the current conversation's abbreviated name, so the bar
			// reflects the mission that conversation belongs to.
			MissionData missionData = levelData.GetMissionData(conversation.MissionAbbreviatedName);
			// While a level is loading, the bar is always set up from the current level and
			// mission; the special cases below apply only otherwise.
			if (playerData.LoadingLevel)
			{
				this.SetUpMissionProgressBar(levelData, missionData);
			}
			else
			{
				// On level 41 the bar is shown only for corporate missions; any other mission
				// there hides the indicator and the progress holder.
				if (playerData.LastMapLevel == 41)
				{
					if (missionData.CorporateMission)
					{
						this.SetUpMissionProgressBar(levelData, missionData);
					}
					else
					{
						this.mikeyIndicator.SetActive(false);
						this.levelProgressHolder.SetActive(false);
					}
				}
				else
				{
					// Levels other than 46 and 47 take the ordinary path and return at once, which
					// also skips the post-processing setup at the end of Start; levels 46 and 47
					// fall through to show progress for a mission of level 40.
					if (playerData.LastMapLevel != 46)
					{
						if (playerData.LastMapLevel != 47)
						{
							this.SetUpMissionProgressBar(levelData, missionData);
							return;
						}
					}
					this.mikeyIndicator.SetActive(true);
					this.levelProgressHolder.SetActive(true);
					// Levels 46 and 47 borrow level 40's data and the named mission from it, and
					// dots are shown up to that mission's number, e.g. missionNumber 3 shows dots
					// 0, 1 and 2.
					LevelData levelData2 = Globals.GetLevelData(40, false);
					MissionData missionData2 = levelData2.GetMissionData("MKY1_football");
					for (int i = 0; i < this.m_dots.Length; i++)
					{
						this.m_dots[i].gameObject.SetActive(i + 1 <= missionData2.missionNumber);
					}
					this.m_timer = 0.1f;
					// Here the index comes from the level's integer ID minus one rather than from
					// a mission number.
					this.m_levelIndex = levelData2.levelIntegerID - 1;
					for (int j = 0; j < this.m_lines.Length; j++)
					{
						this.m_lines[j].gameObject.SetActive(j < this.m_timer);
						this.m_lines[j].localScale = new Vector3(0f, 1f, 1f);
						// Each line's local position packs dot j's x into x and dot j+1's x into
						// y, so m_dotsStartPositions needs at least one more entry than m_lines.
						this.m_lines[j].localPosition = new Vector3(this.m_dotsStartPositions[j].x, this.m_dotsStartPositions[j + 1].x, 0f);
					}
					this.progressBar.transform.localScale = new Vector3(0f, 1f, 1f);
					this.crossHair.transform.localPosition = new Vector3(0f, this.crossHair.transform.localPosition.y, 1f);
					this.crossHair.SetActive(false);
				}
			}
		}
		else
		{
			this.currentMissionIdicator.SetActive(false);
			this.mikeyIndicator.SetActive(false);
			this.levelProgressHolder.SetActive(false);
		}
		// The camera's own volumes are muted to weight 0 while the loading screen's two volumes
		// take the controller's profiles at full weight, with blur cleared first.
		PostProcessVolume cameraPostProcessVolume = GlobalScripts.Main.mainCamera.GetComponent<PostProcessVolume>();
		Volume cameraVolume = GlobalScripts.Main.mainCamera.GetComponent<Volume>();
		this.postProcessVol.profile = GlobalScripts.Main.GetComponent<PostProcessController>().postProcessProfile;
		this.newPostProcessVol.profile = GlobalScripts.Main.GetComponent<PostProcessController>().postProcessProfileNew;
		GlobalScripts.Main.GetComponent<PostProcessController>().ApplyBlur(0f, false);
		cameraPostProcessVolume.weight = 0f;
		cameraVolume.weight = 0f;
		this.postProcessVol.weight = 1f;
		this.newPostProcessVol.weight = 1f;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetUpMissionProgressBar(LevelData levelData, MissionData missionData)
	{
		this.mikeyIndicator.SetActive(true);
		this.levelProgressHolder.SetActive(true);
		for (int i = 0; i < this.m_dots.Length; i++)
		{
			this.m_dots[i].gameObject.SetActive(i + 1 <= levelData.TotalNumberOfMissions);
		}
		this.m_timer = 0.1f;
		this.m_levelIndex = missionData.missionNumber - 2;
		if (missionData.LobbyMission)
		{
			this.m_timer = 0.1f;
			this.m_levelIndex = 0;
		}
		else
		{
			for (int j = 0; j < this.m_lines.Length; j++)
			{
				this.m_lines[j].gameObject.SetActive(j <= this.m_levelIndex);
				this.m_lines[j].localScale = new Vector3(1f, 1f, 1f);
				this.m_lines[j].localPosition = new Vector3(this.m_dotsStartPositions[j].x, this.m_dotsStartPositions[j + 1].x, 0f);
			}
		}
		this.progressBar.transform.localScale = new Vector3((float)(this.m_levelIndex + 1), 1f, 1f);
		this.crossHair.transform.localPosition = new Vector3((float)this.m_levelIndex, this.crossHair.transform.localPosition.y, 1f);
	}

	/// <summary>
	/// Each frame, the progress dot moves toward the next stored dot position by the fraction
	/// m_timer, and the crosshair for the current index follows the dot's x. When a level is
	/// loading, the dot always starts from position 0 and heads to index+1. Otherwise it travels
	/// from index to index+1, and the current line's packed end value follows it.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		if (Globals.GetPlayerData().LoadingLevel)
		{
			// The asserts guard the array indexing below: while loading only index+1 is used, so
			// -1 is still allowed; otherwise the index must lie between 0 and m_lines.Length-1.
			base.ASSERT(this.m_levelIndex > -2, "INDEX IS NEGATIVE", "fatal");
		}
		else
		{
			base.ASSERT(this.m_levelIndex < this.m_lines.Length && this.m_levelIndex > -1, "INDEX OUT OF RANGE", "fatal");
		}
		if (Globals.GetPlayerData().LoadingLevel)
		{
			// The lerp factor is m_timer over 1, e.g. an m_timer of 0.55 puts the dot just past
			// halfway between the two positions.
			this.m_progressDot.localPosition = new Vector3(Vector3.Lerp(this.m_dotsStartPositions[0], this.m_dotsStartPositions[this.m_levelIndex + 1], this.m_timer / 1f).x, this.m_progressDot.localPosition.y, this.m_progressDot.localPosition.z);
			this.m_crossHairs[this.m_levelIndex + 1].localPosition = new Vector3(this.m_progressDot.localPosition.x, this.m_crossHairs[this.m_levelIndex + 1].localPosition.y, this.m_crossHairs[this.m_levelIndex + 1].localPosition.z);
		}
		else
		{
			this.m_progressDot.localPosition = new Vector3(Vector3.Lerp(this.m_dotsStartPositions[this.m_levelIndex], this.m_dotsStartPositions[this.m_levelIndex + 1], this.m_timer / 1f).x, this.m_progressDot.localPosition.y, this.m_progressDot.localPosition.z);
			this.m_crossHairs[this.m_levelIndex].localPosition = new Vector3(this.m_progressDot.localPosition.x, this.m_crossHairs[this.m_levelIndex].localPosition.y, this.m_crossHairs[this.m_levelIndex].localPosition.z);
			this.m_lines[this.m_levelIndex].localPosition = new Vector3(this.m_dotsStartPositions[this.m_levelIndex].x, Vector3.Lerp(this.m_dotsStartPositions[this.m_levelIndex], this.m_dotsStartPositions[this.m_levelIndex + 1], this.m_timer / 1f).x, 0f);
		}
		// At a timer of 1 or more the segment is finished. Level loading restarts from index 0
		// with the bar and crosshair reset. Otherwise the finished line is set to full scale, the
		// bar grows to index+2, and the index advances, wrapping to 0 after the last line.
		if (this.m_timer >= 1f)
		{
			if (Globals.GetPlayerData().LoadingLevel)
			{
				this.crossHair.transform.localPosition = new Vector3(0f, this.crossHair.transform.localPosition.y, 1f);
				this.progressBar.transform.localScale = new Vector3(0f, 1f, 1f);
				this.m_timer = 0.1f;
				this.m_levelIndex = 0;
			}
			else
			{
				this.m_lines[this.m_levelIndex].localScale = new Vector3(1f, 1f, 1f);
				this.progressBar.transform.localScale = new Vector3((float)(this.m_levelIndex + 2), 1f, 1f);
				this.m_timer = 0.1f;
				this.m_levelIndex++;
				if (this.m_levelIndex >= this.m_lines.Length)
				{
					this.m_levelIndex = 0;
				}
				this.crossHair.transform.localPosition = new Vector3((float)this.m_levelIndex, this.crossHair.transform.localPosition.y, 1f);
			}
		}
		// The timer grows by the fixed time step times 5 on each Update, so from 0.1 it reaches 1
		// after 0.9/(5*fixedDeltaTime) frames, e.g. 9 frames with a 0.02 step.
		this.m_timer += Time.fixedDeltaTime * 5f;
	}

	// Readies the loading screen (its timer from zero), then hands over to the caller.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Setup(Action onReady)
	{
		this.m_timer = 0f;
		if (onReady != null)
		{
			onReady();
		}
	}

	/// <summary>
	/// Maps value linearly from from1..to1 onto from2..to2, e.g. Remap(5, 0, 10, 100, 200) gives
	/// 150; equal from1 and to1 divide by zero, yielding infinity or NaN.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public float Remap(float value, float from1, float to1, float from2, float to2)
	{
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}

	/// <summary>
	/// Starts an asynchronous unload of each loaded scene from index 1 upward whose name is neither
	/// sceneName nor the persistent DontDestroyOnLoad scene; the scene at index 0 is never unloaded
	/// here.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UnloadAllScenesExcept(string sceneName)
	{
		for (int i = 1; i < SceneManager.sceneCount; i++)
		{
			UnityEngine.SceneManagement.Scene sceneAt = SceneManager.GetSceneAt(i);
			if (sceneAt.name != sceneName && sceneAt.name != "DontDestroyOnLoad")
			{
				Debug.Log("Running garbage collection.");
				SceneManager.UnloadSceneAsync(sceneAt);
			}
		}
	}

	/// <summary>
	/// Loads sceneName with activation held back. With enforceMinimumTime, activation needs both
	/// progress of at least 0.9 and real time since the call above accumulatedLoadTime plus
	/// minimumLoadingTime, e.g. 0.5 plus 2 means at least 2.5 seconds. Without it, the scene
	/// activates as soon as progress reaches 0.9. While activation is disallowed, Unity's async
	/// load stops reporting progress at 0.9, which is why that threshold is used.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator LoadScene(string sceneName, LoadSceneMode sceneMode, bool enforceMinimumTime, bool frontloadWait = false, float accumulatedLoadTime = 0f)
	{
		float timeStart = Time.realtimeSinceStartup;
		WaitForEndOfFrame eofWait = new WaitForEndOfFrame();
		// Because of this first end-of-frame wait, the loading type is set and the load starts no
		// earlier than the end of the calling frame.
		yield return eofWait;
		this.SetLoadingType(MenuScreenLoading.LoadingType.Normal);
		AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName, sceneMode);
		operation.allowSceneActivation = false;
		base.ASSERT(operation, "Null operation for " + sceneName, "loading screen");
		AudioManager.Main.StopVoiceSounds();
		if (enforceMinimumTime)
		{
			while (!operation.isDone)
			{
				yield return eofWait;
				yield return null;
				float time = Time.realtimeSinceStartup - timeStart;
				if (operation.progress >= 0.9f && time > accumulatedLoadTime + this.minimumLoadingTime)
				{
					operation.allowSceneActivation = true;
				}
			}
		}
		else
		{
			while (!operation.isDone)
			{
				yield return eofWait;
				yield return null;
				if (operation.progress >= 0.9f)
				{
					operation.allowSceneActivation = true;
				}
			}
		}
		if (frontloadWait)
		{
			accumulatedLoadTime = 0f;
		}
		// After activation, the coroutine polls every frame until the data controller has current
		// data, then starts either the intro sequence or the scene-load handler.
		while (Globals.Instance.GetDataController().GetCurrentData() == null)
		{
			yield return eofWait;
			yield return null;
		}
		if (Globals.GetPlayerData().IsInIntro)
		{
			base.StartCoroutine(GlobalScripts.Main.intro.IntroSequence());
		}
		else
		{
			GlobalScripts.Main.OnSceneLoad(sceneName);
		}
		// Waits while the conversation is unstarted or complete, or while a conversation
		// controller exists and is showing an image, is completing or is not clean; only after
		// that are other scenes unloaded and the screen hidden.
		while ((GlobalScripts.Main.GetConversation().MainState == Conversation.State.Unstarted_Object || GlobalScripts.Main.GetConversation().MainState == Conversation.State.Complete_Object) || (ConversationController.Instance && (ConversationController.Instance.IsImageHolderActive || ConversationController.Instance.IsCompleting || !ConversationController.Instance.IsClean)))
		{
			yield return eofWait;
			yield return null;
		}
		this.UnloadAllScenesExcept(sceneName);
		// Unused assets are released asynchronously and the managed heap is collected; the
		// completion callback only logs.
		Resources.UnloadUnusedAssets().completed += delegate(AsyncOperation t)
		{
			Debug.Log("UNLOADED UN-USED RESOURCES");
		};
		GC.Collect();
		// The screen is hidden without animation, and only if it is still visible.
		if (this._visible)
		{
			this.SetVisible(false, true, false);
		}
		yield break;
	}

	/// <summary>
	/// Activates or deactivates the object and calls OnSetVisible or OnSetInvisible only when the
	/// state actually changes, then records the new state in _visible. Whenever a scene load is
	/// queued, all queued loads are locked in, even if vis did not change.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void SetVisible(bool vis, bool animate, bool interactable = true)
	{
		base.gameObject.SetActive(vis);
		if (this._visible != vis)
		{
			if (this._visible)
			{
				this.OnSetInvisible(animate);
			}
			else
			{
				this.OnSetVisible(animate);
			}
			this._visible = vis;
		}
		if (Globals.Instance.GetDataController().IsSceneLoadQueued)
		{
			Globals.Instance.GetDataController().LockInAllSceneLoads();
		}
	}

	/// <summary>
	/// Ends the loading state: clears the loading flag and the blur, zeroes audio depth of field
	/// and SFX distance, stops the tips coroutines by name, unmarks the scene to load and queues a
	/// save.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnSetInvisible(bool animate)
	{
		GlobalScripts.Main.isLoading = false;
		GlobalScripts.Main.GetComponent<PostProcessController>().ApplyBlur(0f, true);
		AudioManager.Main.SetDepthOfField(0f);
		AudioManager.Main.SetSFXDist(0f);
		this.tipsWindow.StopCoroutine("TipRoutine");
		this.tipsWindow.ControlsPanelController.StopCoroutine("PanelSwitchRoutine");
		Globals.Instance.GetDataController().UnMarkSceneToLoad();
		Globals.Instance.GetDataController().QueueSave();
	}

	/// <summary>
	/// Records the type, stops the controls-disappear coroutine and hides the progress dot.
	/// CharacterTravel shows the travel holder and hides the mission indicator, and every other
	/// type does the reverse; the crosshair and bar are hidden in both cases. Title uses a black
	/// background without tips, and any other type uses white and rebuilds the tips.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLoadingType(MenuScreenLoading.LoadingType newType)
	{
		this._currentLoadingType = newType;
		base.StopCoroutine("loadingControlsDisappearRoutine");
		this.progressDot.SetActive(false);
		if (newType == MenuScreenLoading.LoadingType.CharacterTravel)
		{
			this.currentMissionIdicator.SetActive(false);
			this.crossHair.SetActive(false);
			this.progressBar.SetActive(false);
			this.characterTravelHolder.SetActive(true);
		}
		else
		{
			this.currentMissionIdicator.SetActive(true);
			this.crossHair.SetActive(false);
			this.progressBar.SetActive(false);
			this.characterTravelHolder.SetActive(false);
		}
		if (newType == MenuScreenLoading.LoadingType.Title)
		{
			this.background.color = Color.black;
			this.tipsWindow.gameObject.SetActive(false);
		}
		else
		{
			this.background.color = Color.white;
			this.tipsWindow.gameObject.SetActive(true);
			this.tipsWindow.SetupTips();
		}
	}

	/// <summary>
	/// Seconds of real time that LoadScene waits at least, on top of accumulatedLoadTime, before
	/// activating when enforceMinimumTime is set.
	/// </summary>
	public float minimumLoadingTime;

	public Image background;

	public PostProcessVolume postProcessVol;

	public Volume newPostProcessVol;

	public float minNewPostProcessWeight;

	public GameObject characterTravelHolder;

	public MenuScreenLoading.LoadingType _currentLoadingType;

	public const float LOAD_TIME_CHARACTER = 3.5f;

	public const float LOAD_TIME_CHARACTER_FADE_IN = 0.2f;

	public const float LOAD_TIME_CHARACTER_FADE_OUT = 0.45f;

	public UITipsWindow tipsWindow;

	public GameObject currentMissionIdicator;

	public GameObject crossHair;

	public GameObject progressDot;

	public GameObject progressBar;

	public GameObject levelProgressHolder;

	public GameObject mikeyIndicator;

	public RectTransform[] m_dots;

	/// <summary>
	/// Local dot positions, of which only x is read; index i+1 is always read alongside i, so this
	/// array needs one more entry than m_lines.
	/// </summary>
	public Vector3[] m_dotsStartPositions;

	public RectTransform[] m_lines;

	public RectTransform[] m_crossHairs;

	public RectTransform m_progressBar;

	public RectTransform m_progressDot;

	/// <summary>
	/// Progress through the current segment, restarted at 0.1; a value of 1 or more completes the
	/// segment in Update.
	/// </summary>
	public float m_timer;

	/// <summary>
	/// Current segment index into m_lines and m_crossHairs, set by Start or SetUpMissionProgressBar
	/// and advanced by Update.
	/// </summary>
	public int m_levelIndex;

	public const string SCENE_DO_NOT_DESTROY = "DontDestroyOnLoad";

	/// <summary>
	/// Chosen through SetLoadingType, which LoadScene calls with Normal; CharacterTravel shows the
	/// travel holder, and Title darkens the background and hides the tips.
	/// </summary>
	public enum LoadingType
	{
		Normal,
		CharacterTravel,
		Title
	}
}
