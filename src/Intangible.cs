/*
 * The player's intangibility powers: which powers are enabled, and how long the player has been
 * invisible (intangible) in the current level.
 */
using System.Collections.Generic;
using UnityEngine;

public class Intangible : MonoBehaviour
{
    public enum Power
    {
        Eraser,
    }

    public static Intangible Instance;
    public List<Power> _enabledPowers = new List<Power>();
    public bool _invisible;
    public float _invisibleSeconds;

    public void Awake()
    {
        Instance = this;
    }

    public void Update()
    {
        if (_invisible)
            _invisibleSeconds += Time.deltaTime;
    }

    public bool GetPowerEnabled(Power power) => _enabledPowers.Contains(power);

    public float GetInvisibleDurationSeconds() => _invisibleSeconds;
}
