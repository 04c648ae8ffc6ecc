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
        throw null;
    }
}
