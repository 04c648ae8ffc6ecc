/*
 * Win volume: a collider entering it with a Player component on its own object makes
 * Scene.Instance load the level select.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class PlayerWinTrigger : MonoBehaviour {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTriggerEnter(Collider other) {
        Player playerParty = other.GetComponent<Player>();
        if (playerParty) {
            Scene.Instance.LoadLevelSelect();
        }
    }
}
