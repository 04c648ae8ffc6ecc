/*
 * Plays the story's scenes; EndingScenePlayback shows the ending scene once the ending dialogue is over.
 */
using UnityEngine;

public class StorySceneController : MonoBehaviour
{
    public static StorySceneController Instance;
    public GameObject _endingScene;

    public void Awake()
    {
        Instance = this;
    }

    public void EndingScenePlayback()
    {
        if (_endingScene != null)
            _endingScene.SetActive(true);
    }
}
