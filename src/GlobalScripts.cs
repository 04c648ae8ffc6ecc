/*
 * The game's main scripts object: the main camera, the intro, the conversation under way (started
 * by ID, run by the main menu's dialogue player), loading and scene-load handling, the skeleton
 * keys and skeletons the player holds, fading to the map of a level, and the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalScripts : MonoBehaviour
{
    public static GlobalScripts Main;
    public Camera mainCamera;
    public Intro intro;
    public Player player;
    public bool isLoading;
    public string mapSceneName = "Map";
    public List<string> _skeletonKeys = new List<string>();
    public List<Skeleton> _skeletons = new List<Skeleton>();
    Conversation _conversation = new Conversation();

    public void Awake()
    {
        Main = this;
    }

    public Conversation GetConversation() => _conversation;

    public bool HasSkeletonKey(string key) => _skeletonKeys.Contains(key);

    public bool HasSkeleton(Skeleton skeleton) => _skeletons.Contains(skeleton);

    // A scene has loaded: loading is over.
    public void OnSceneLoad(string sceneName)
    {
        isLoading = false;
    }

    // Plays the conversation through the main menu and waits for its end, then calls back.
    public IEnumerator StartConversation(string id, Action onComplete, bool pauseGame, bool skippable, ConversationController.DisplayMode displayMode)
    {
        _conversation = new Conversation { MainState = Conversation.State.Running };
        bool done = MainMenu.Instance() == null || !MainMenu.Instance().PlayDialogue(id, () => _conversation.MainState = Conversation.State.Complete_Object);
        if (done)
            _conversation.MainState = Conversation.State.Complete_Object;
        while (_conversation.MainState != Conversation.State.Complete_Object)
            yield return null;
        onComplete?.Invoke();
    }

    // Loads the map scene showing the given level.
    public void FadeToMap(LevelDataHolder level, bool instant)
    {
        PlayerData playerData = PlayerData.Instance();
        if (playerData != null && level != null)
            playerData.LastMapLevel = level.LevelID;
        isLoading = true;
        SceneManager.LoadScene(mapSceneName);
    }
}
