/*
 * The level scanner's screen effect; ScannerEffectProfile names which kind of scan it shows.
 */
using UnityEngine;

public class ScannerEffect : MonoBehaviour
{
    public enum EffectType { Default }
}
