/*
 * An enemy's visual effects by name: each is a prefab in the list, spawned at a point (Create), or
 * spawned and played as particles.
 */
using UnityEngine;

public class EnemyVFX : MonoBehaviour
{
    public GameObject[] effects;

    public GameObject GetPrefab(string effectName)
    {
        if (effects != null)
        {
            foreach (var effect in effects)
            {
                if (effect != null && effect.name == effectName)
                {
                    return effect;
                }
            }
        }
        return null;
    }

    /// <summary>Spawns the effect; with force set, an effect with no prefab still gets an empty object.</summary>
    public GameObject Create(string effectName, Vector3 position, bool force = false)
    {
        var prefab = GetPrefab(effectName);
        if (prefab == null && !force)
        {
            return null;
        }
        var effect = prefab != null ? Instantiate(prefab, position, Quaternion.identity) : new GameObject(effectName);
        effect.transform.position = position;
        return effect;
    }

    public ParticleSystem CreateAndPlay(string effectName, Vector3 position, Quaternion rotation)
    {
        var prefab = GetPrefab(effectName);
        var effect = prefab != null ? Instantiate(prefab, position, rotation) : new GameObject(effectName);
        effect.transform.SetPositionAndRotation(position, rotation);
        var particles = effect.GetComponentInChildren<ParticleSystem>();
        if (particles == null)
        {
            particles = effect.AddComponent<ParticleSystem>();
        }
        particles.Play();
        return particles;
    }

    public ParticleSystem ParticlesFromPrefabInstant(string effectName, Vector3 position, Quaternion rotation)
    {
        return CreateAndPlay(effectName, position, rotation);
    }
}
