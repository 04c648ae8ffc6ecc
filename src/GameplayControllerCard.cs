/*
 * The level's card controller: whether card abilities can be used, and the transform the hand's
 * cards are laid out under.
 */
using UnityEngine;

public class GameplayControllerCard : MonoBehaviour
{
    public bool abilityEnabled;
    public Transform cardParentTransform;
}
