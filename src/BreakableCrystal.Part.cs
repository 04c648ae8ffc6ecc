/*
 * The rest of BreakableCrystal: the object its beam belongs to (_base), the crystal texture set on
 * its renderers, the gradii that keep the beam clear of both ends, and what objects riding its
 * line (coasters) read of it.
 */
using UnityEngine;

public partial class BreakableCrystal
{
    public const float BEAM_START_GRADIUS = 0.5f;
    public const float BEAM_END_GRADIUS = 0.5f;

    public Behaviour _base;
    public FollowSpring spring;
    public bool canMove = true;

    public bool CanMove()
    {
        return canMove && GetIsAlive();
    }

    /// <summary>Sets the crystal texture on every crystal renderer.</summary>
    public void SetMaterialTexture(Texture2D texture)
    {
        foreach (var r in _crystalRenderers)
        {
            r.material.SetTexture(_crystalTexID, texture);
        }
    }

    /// <summary>The beam's clear length at the crystal end [0] and at the goal end [1].</summary>
    public float[] newTransformGradii()
    {
        return new[] { BEAM_START_GRADIUS, BEAM_END_GRADIUS };
    }

    /// <summary>The end of the line of the object's crystal, where a follower of it goes; else the object itself.</summary>
    public static Transform GetTailTransformForObject(GameObject obj)
    {
        var crystal = obj.GetComponentInParent<BreakableCrystal>();
        return crystal != null && crystal._crystalLineGoal != null ? crystal._crystalLineGoal : obj.transform;
    }
}
