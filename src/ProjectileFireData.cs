using System;

[Serializable]
public class ProjectileFireData {
    public enum Pattern {
        Straight,
        Circular,
        Raycast,
        Burst,
    }

    public Pattern pattern;

    public float delay;

    public float noiseAmount;

    public float[] shotData;

    // Seconds between shots (or bursts); 0 fires once.
    public float fireFrequency;

    public bool isBurstFire;

    // Burst: the angles (x around up, y around forward) of the projectiles, fired over timeToFireAll.
    public UnityEngine.Vector2[] spread;

    public float timeToFireAll;

    // Circular: projectiles per ring, ring offset and its oscillation, and the turn between rings.
    public int projectilesPerBurst;

    public float circleOffsetX;

    public float circleOffsetOscillateX;

    public float circularProjectileOscillationX;

    public float circleRotation;
}
