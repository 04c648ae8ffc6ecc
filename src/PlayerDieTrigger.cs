using UnityEngine;
using System.Runtime.CompilerServices;

public class PlayerDieTrigger : MonoBehaviour {
  public bool restartImmediately = false;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnTriggerEnter(Collider other) {
  }
}
