/*
 * Scene singleton holding the camera shake amount; the amount decays each frame and feeds the
 * player camera's animation helper.
 */
using UnityEngine;

public class ShakeHelper : MonoBehaviour
{
    public static ShakeHelper i;

    public float shakeAmount;
    public float decaySpeed = 6f;
    public PlayerCamAnimHelper camAnimHelper;

    public void Awake()
    {
        i = this;
    }

    public void Update()
    {
        shakeAmount = Mathf.MoveTowards(shakeAmount, 0f, decaySpeed * Time.deltaTime);
        if (camAnimHelper)
            camAnimHelper.shakeAmount = shakeAmount;
    }
}
