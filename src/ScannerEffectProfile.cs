/*
 * Serializable settings for one scanner effect type: its material, scan speed and particles.
 */
using System;
using UnityEngine;

[Serializable]
public class ScannerEffectProfile {
    public ScannerEffect.EffectType type;

    public Material scannerMat;
    public float scanSpeed;
    public ParticleSystem particles;
}
