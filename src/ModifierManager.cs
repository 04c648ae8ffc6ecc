/*
 * The run modifiers in force: bonus ones and malus ones.
 */
using UnityEngine;

/// <summary>
/// Holds a bonus flag and a malus flag that are set from outside and read by the three queries.
/// Awake makes the instance that wakes last the static Instance.
/// </summary>
public class ModifierManager : MonoBehaviour
{
    public static ModifierManager Instance;

    public bool bonusModifierActive;
    public bool malusModifierActive;

    private void Awake()
    {
        Instance = this;
    }

    public bool IsAnyModifierActive() { return bonusModifierActive || malusModifierActive; }

    public bool IsBonusModifierActive() { return bonusModifierActive; }

    public bool IsMalusModifierActive() { return malusModifierActive; }
}
