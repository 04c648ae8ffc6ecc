using UnityEngine;
using System.Runtime.CompilerServices;

public class PlayerWinTrigger : MonoBehaviour {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTriggerEnter(Collider other) {
        PlayerParty playerParty = other.GetComponent<PlayerParty>();
        if (playerParty) {
            Scene.Instance.LoadLevelSelect();
        }
    }
}
