/*
 * The gameplay camera: MiniShake jolts it briefly (the offset fades over a few frames) and
 * SetMenuCameras switches the menu cameras on or off.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public const float MINI_SHAKE_AMOUNT = 0.1f;
    public const float SHAKE_DECAY = 0.8f;
    public static GameCamera Instance;
    public Camera[] menuCameras;
    public float _shake;
    public Vector3 _shakeOffset;

    public static GameCamera Get()
    {
        if (Instance == null)
        {
            Instance = new GameObject("GameCamera").AddComponent<GameCamera>();
        }
        return Instance;
    }

    public void Awake()
    {
        Instance = this;
    }

    public void MiniShake()
    {
        _shake = MINI_SHAKE_AMOUNT;
    }

    public void SetMenuCameras(bool enabled)
    {
        foreach (var cam in menuCameras)
        {
            if (cam != null)
            {
                cam.enabled = enabled;
            }
        }
    }

    public void LateUpdate()
    {
        transform.localPosition -= _shakeOffset;
        _shakeOffset = _shake > 0.001f ? Random.insideUnitSphere * _shake : Vector3.zero;
        transform.localPosition += _shakeOffset;
        _shake *= SHAKE_DECAY;
    }
}
