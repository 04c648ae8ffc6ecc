/*
 * Declares a MonoBehaviour with no fields or methods, so it adds no behaviour to its object.
 */
using UnityEngine;

public class CardStoreData : MonoBehaviour
{
}
