/*
 * The rest of ProjectileBase: whether it flies below the damage height (then it is free to fall),
 * its lifetime running each frame, and the crystals it drops when a sibling's hit destroys it.
 */
using System.Collections.Generic;
using DarkMatter;

public partial class ProjectileBase
{
    public bool belowDamageHeight;

    public UnityEngine.Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public UnityEngine.Vector3 forward
    {
        get { return transform.forward; }
        set { transform.forward = value; }
    }

    /// <summary>Each frame the projectile's lifetime runs (UpdateTime); at its end it dies.</summary>
    public override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        UpdateTime(deltaTime);
    }

    public void OnProjectileDamagedByDestroyed(List<EnemyCrystalManager.DropData> crystals)
    {
        foreach (var crystal in crystals)
        {
            if (crystal.data != null)
            {
                GameplayManagers.SpawnCardPickup(crystal.data, transform.position, true);
            }
        }
    }
}
