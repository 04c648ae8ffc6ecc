/*
 * One floating damage text of the damage-text pool: the prefab that a TextDamageType preloads.
 */
using UnityEngine;

namespace Guirao.UltimateTextDamage
{
    public class UITextDamage : MonoBehaviour
    {
    }
}
