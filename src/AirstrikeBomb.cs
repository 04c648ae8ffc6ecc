/*
 * ProjectileBase subclass whose OnSpawn takes an origin and a forward direction, and which keeps a
 * sound-effect ID string whose default can be overridden in the inspector.
 */
using UnityEngine;

public class AirstrikeBomb : ProjectileBase
{
    public string airstrikeSFXID = "enemy_sewer_dynamite_explosion";

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void OnSpawn(Vector3 origin, Vector3 forward)
    {
        // The strike lands where the bomb appears: it sounds, explodes there at once and is spent.
        base.OnSpawn(origin, forward);
        AudioManager.PlayAudio(airstrikeSFXID, false);
        OnExplode(null);
        Die();
    }
}
