/*
 * Asset tying an effect ID to a prefab and a time value.
 */
using UnityEngine;

[CreateAssetMenu]
public class DialogueEffectData : ScriptableObject 
{
	public string effectID;
	public float effectTime;
	public GameObject effectObject;
}
