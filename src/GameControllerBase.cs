/*
 * The menu scene's root controller: holds the menu canvas, the input module that drives button
 * holders, the sound mixer controller and the two actor colliders the dialogue emote particles
 * are confined to.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameControllerBase : MonoBehaviour
{
    public static GameControllerBase Instance;

    public Canvas _canvasMenu;
    public BaseInputModule _buttonHolderInputModule;
    public SoundMixerController _soundMixerController;
    public Collider leftRes;
    public Collider rightRes;

    private void Awake()
    {
        Instance = this;
    }
}
