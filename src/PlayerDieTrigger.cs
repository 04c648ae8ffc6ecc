/*
 * Kill volume: a collider entering it that belongs to a living MechController, searched from the
 * collider upward, makes that mech call Die with restartImmediately.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class PlayerDieTrigger : MonoBehaviour {
  public bool restartImmediately = false;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnTriggerEnter(Collider other) {
    // The player falling in dies
    MechController mech = other.GetComponentInParent<MechController>();
    if (mech != null && mech.GetIsAlive())
      mech.Die(restartImmediately);
  }
}
