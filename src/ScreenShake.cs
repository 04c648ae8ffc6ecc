/*
 * Screen shake from impacts: an impulse at a position shakes the gameplay camera by its strength
 * (the strongest impulse of the moment wins, then it fades).
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    public const float SPACESHIP_HIT_IMPULSE = 0.5f;
    public static ScreenShake _instance;

    public static ScreenShake instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("ScreenShake").AddComponent<ScreenShake>();
            }
            return _instance;
        }
    }

    public void SetImpulseAtPosition(Vector3 position, float strength)
    {
        var cam = GameCamera.Get();
        cam._shake = Mathf.Max(cam._shake, strength);
    }

    public void HitSpaceshipGlobal(Vector3 hitPosition)
    {
        SetImpulseAtPosition(hitPosition, SPACESHIP_HIT_IMPULSE);
    }
}
