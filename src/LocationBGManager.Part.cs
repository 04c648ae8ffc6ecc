/*
 * The rest of LocationBGManager: its scene instance, the property block it writes the location's
 * background texture through, and the graphic, music and ambience settings the location screen gives it.
 */
using UnityEngine;

public partial class LocationBGManager
{
    public static LocationBGManager Instance;

    public MaterialPropertyBlock _propertySharedMaterial = new MaterialPropertyBlock();

    public float transitionDuration = 0.5f;
    public float _transitionTimeLeft;
    public float _musicVolume;
    public float _musicDelay;
    public bool _musicPlaying;
    public float _ambienceVolume;
    public float _ambienceDelay;
    public bool _ambiencePlaying;

    // True while a background change is still running its transition.
    public bool IsPlaying => _transitionTimeLeft > 0f;

    public void Awake()
    {
        Instance = this;
    }

    public void SetGraphic(Texture2D graphic, bool animate, bool instant)
    {
        SetBGMat(graphic);
        _transitionTimeLeft = animate && !instant ? transitionDuration : 0f;
    }

    public void SetMusic(float volume, float delay, bool fade, bool play)
    {
        _musicVolume = volume;
        _musicDelay = delay;
        _musicPlaying = play;
    }

    public void SetAmbience(float volume, float delay, bool fade, bool play)
    {
        _ambienceVolume = volume;
        _ambienceDelay = delay;
        _ambiencePlaying = play;
    }

    // Advances the running transition and the camera springs by dt.
    public void DoUpdate(float dt)
    {
        _transitionTimeLeft = Mathf.Max(0f, _transitionTimeLeft - dt);
        springCameraPosition.GoToTargetSolution(dt);
        springCameraOrthoSize.GoToTargetSolution(dt);
    }
}
