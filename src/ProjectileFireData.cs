using System;

[Serializable]
public class ProjectileFireData {
    public enum ShotPattern {
        Straight,
        Circular,
    }

    public ShotPattern pattern;

    public float delay;

    public float noiseAmount;

    public float[] shotData;
}
