/*
 * The audio source a damageable stands under: its sound instance sets the volume the damageable's
 * own sounds follow.
 */
using UnityEngine;

public class AudioTower : MonoBehaviour
{
    public GameplayAudioManager.IGameplayAudioInstance audioObject;
}
