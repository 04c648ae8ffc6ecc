/*
 * The rest of TripwireWeapon: the effect clone shown where the beam strikes, the damage spring that
 * keeps a beam from hitting again until it has recovered, and the hit that trips the beam.
 */
using UnityEngine;

public partial class TripwireWeapon
{
    /// <summary>A value knocked down by a hit that recovers toward 1 at RECOVERY per second.</summary>
    public class DamageSpring
    {
        public const float RECOVERY = 2f;
        public float _value = 1f;
        public float _setTime;

        public float Spring
        {
            get { return Mathf.Min(1f, _value + (Time.time - _setTime) * RECOVERY); }
            set
            {
                _value = value;
                _setTime = Time.time;
            }
        }
    }

    public HUDEffect _hudEffectClone;
    public DamageSpring _damageSpring = new DamageSpring();

    /// <summary>Trips the beam on what it hit and runs the trip (the beam lashes out to the target).</summary>
    public void DoTripwireBeamHit()
    {
        OnTripped(false);
        if (_tripRoutine == null)
        {
            _tripRoutine = StartCoroutine(TripRoutine(_isTrippedByPlayer));
        }
        _hasTripped = true;
    }
}
