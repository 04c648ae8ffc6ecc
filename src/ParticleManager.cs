/*
 * Plays the shared particle effects by ID: each request spawns the effect's object at the point,
 * optionally under a parent, and starts its particle systems.
 */
using UnityEngine;

/// <summary>
/// Every public method goes through the four-argument PlayParticle. It spawns the prefab for the
/// ID, or an empty object named after the ID when there is none. It then places and scales the
/// effect, parents it and starts every particle system under it.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    public enum ParticleID
    {
        Break,
        Breakable_Chest_VFX,
        Barrel_Vanish,
    }

    public static ParticleManager Instance;
    public GameObject[] _prefabs;

    public void Awake()
    {
        Instance = this;
    }

    public GameObject PlayParticle(ParticleID id, Vector3 position, Vector3 scale)
    {
        return PlayParticle(id, null, position, scale);
    }

    public GameObject PlayParticle(ParticleID id, Transform parent, Vector3 position, Vector3 scale)
    {
        int index = (int)id;
        // The enum value is the array index, so enum order must match _prefabs. Barrel_Vanish (2)
        // needs at least three entries, and a shorter array or a null slot gives the empty
        // fallback.
        GameObject effect = _prefabs != null && index < _prefabs.Length && _prefabs[index] != null
            ? Instantiate(_prefabs[index], position, Quaternion.identity, parent)
            : new GameObject(id.ToString());
        effect.transform.position = position;
        // This is a local scale, so under a parent it is multiplied by the parent's scale.
        effect.transform.localScale = scale;
        // Only the fallback object still lacks the parent here. Passing true keeps the world
        // position that was just set.
        if (parent != null && effect.transform.parent != parent)
        {
            effect.transform.SetParent(parent, true);
        }
        foreach (var ps in effect.GetComponentsInChildren<ParticleSystem>())
        {
            ps.Play();
        }
        return effect;
    }

    public GameObject PlayParticleParent(Transform parent, ParticleID id, Vector3 localPosition)
    {
        // The parent must not be null, since TransformPoint is called on it.
        var effect = PlayParticle(id, parent, parent.TransformPoint(localPosition), Vector3.one);
        // Sets the offset directly, so it equals localPosition exactly rather than the result of
        // the round trip through world space.
        effect.transform.localPosition = localPosition;
        return effect;
    }
}
