/*
 * One-shot trigger volume: the first Player collider to enter makes it enable or disable every
 * object in gameObjects according to triggerAction.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class LevelTrigger : MonoBehaviour {
    public enum TriggerAction {
        None,
        EnableObjects,
        DisableObjects
    }
    public TriggerAction triggerAction = TriggerAction.None;
    public GameObject[] gameObjects;
    public bool _triggered = false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTriggerEnter(Collider other) {
        // _triggered is set inside OnTriggered, so only the first entry acts; a direct OnTriggered
        // call is not blocked by it.
        if (!_triggered) {
            Player party = other.GetComponent<Player>();
            if (party) {
                OnTriggered();
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTriggered() {
        _triggered = true;
        // With TriggerAction.None no case matches and only the flag is set.
        switch (triggerAction) {
            case TriggerAction.EnableObjects: {
                    SetObjectsActive(true);
                    break;
                }
            case TriggerAction.DisableObjects: {
                    SetObjectsActive(false);
                    break;
                }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetObjectsActive(bool active) {
        foreach (GameObject gameObject in gameObjects) gameObject.SetActive(active);
    }
}
