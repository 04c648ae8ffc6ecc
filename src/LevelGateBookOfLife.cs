/*
 * Exit trigger gated on Door._combatComplete instead of a lock: once that flag is set, a Player
 * collider staying inside sets _playerWon and pulls the camera toward this object on every physics
 * step.
 */
using System.Dynamic;
using UnityEngine;
using System.Runtime.CompilerServices;

public class LevelGateBookOfLife : MonoBehaviour {
  public bool _playerWon = false;
  public Transform bookOfLifeObject;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Update() {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnTriggerStay(Collider other) {
    if (Door._combatComplete) {
      Player player = other.GetComponent<Player>();
      if (player != null) {
        OnWin();
      }
    }
  }
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnWin() {
    _playerWon = true;

    float maxPortalDist = 3f;
    float distToPortal = Vector3.Distance(CameraController.Instance.transform.position, transform.position);
    // At 1 unit away the camera covers two thirds of the gap; beyond 3 units it is not moved.
    if (distToPortal <= maxPortalDist) {
      CameraController.Instance.transform.position = Vector3.Lerp(CameraController.Instance.transform.position, transform.position, 1f - (distToPortal / maxPortalDist));
    }
  }
}
