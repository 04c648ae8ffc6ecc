/*
 * Chunks of green geometry rise from a sunk position back to where they were placed. Each chunk
 * starts after its own staggered delay, and its motion is eased by a shared curve over
 * RAISING_TIME. Awake arms a first-frame flag, Start builds one GreenGeoChunk per transform, and
 * the first Update calls Raise, so the raise begins on the first frame. Raise also plays scaled
 * particles at each chunk, spawns the card pickups and hands breakableToBreak to PlayerInput. The
 * m_raising guard keeps Raise from running twice.
 */
using UnityEngine;

public partial class RaiseGreenGeo : MonoBehaviour
{
    public partial class GreenGeoChunk
    {
        public float m_raisingTime;

        public Vector3 m_originalPosition;
        public Vector3 m_sunkPosition;

        public float m_delay;
        public Transform m_transform;
        public bool m_raising;

        public bool fireParticles;

        public bool IsStillRaising() {
            return m_raising;
        }

        /// <summary>
        /// Only the start and end positions are recorded here, and the transform itself is not
        /// moved.
        /// </summary>
        public void Init(Transform chunk, float distanceToLower = 70.0f) {
            m_transform = chunk;
            m_originalPosition = chunk.position;
            m_sunkPosition = m_originalPosition + Vector3.down * distanceToLower;
        }

        public void Raise(float delay) {
            m_raising = true;
            m_delay = delay;
        }

        public void Update(AnimationCurve curve) {
            if (!m_raising)
                return;

            // During the delay the transform is left where it is. From the first frame after the
            // delay, it is placed along the sunk-to-original path.
            if (m_delay > 0.0f) {
                m_delay -= Time.deltaTime;
                return;
            }

            // The rumble sound plays once per chunk, on the first frame after its delay.
            if (fireParticles) {
                fireParticles = false;
                PlayOneShotSFX(SFX_GREEN_GEO_RUMBLE, m_transform.position);
            }

            // The position is computed from the time accumulated before this frame's increment, so
            // the first step uses curve(0). Raising stops once the accumulated time reaches
            // RAISING_TIME.
            var percentage = m_raisingTime / RAISING_TIME;
            m_transform.position = Vector3.Lerp(m_sunkPosition, m_originalPosition, curve.Evaluate(percentage));

            m_raisingTime += Time.deltaTime;

            if (m_raisingTime >= RAISING_TIME) {
                m_raising = false;
            }
        }
    }

	public AnimationCurve curve;

    public BaseDamageable onBreakable;

	public Transform[] chunks;
    public float[] lowerAmount;
    public ParticleSystem[] particles;
    public CardPickupSpawner[] cardSpawners;
	public BreakableGreen nextGreen;

    public Breakable breakableToBreak;
    public Transform breakableToBreakHitPosition;

    public GreenGeoChunk[] m_chunks;


	public bool m_raising;
    public bool m_firstUpdate;

    public void Awake() {
        m_firstUpdate = true;
    }
	public void Start() {
		m_chunks = new GreenGeoChunk[chunks.Length];
		for (var i = 0; i < chunks.Length; i++) {
			var geoChunk = new GreenGeoChunk();
            // Integer division groups the chunks in fours. Chunks 0 to 3 sink by 1 ×
            // lowerAmount[0..3], and chunks 4 to 7 sink by 2 × lowerAmount[0..3]. lowerAmount
            // therefore needs an entry for each index i % 4 in use.
            geoChunk.Init(chunks[i], (i/4+1) * lowerAmount[i%4]);
            geoChunk.fireParticles = true;
			m_chunks[i] = geoChunk;
		}
	}

	public void Update() {
        if (m_firstUpdate) {
            m_firstUpdate = false;
            Raise();
        }

        if (!m_raising)
            return;

        foreach (var chunk in m_chunks) {
			chunk.Update(curve);
		}

        if (breakableToBreak != null) {
            PlayerInput.instance.triggerBreakOnBreakable = breakableToBreak;
            PlayerInput.instance.triggerBreakPosition = breakableToBreakHitPosition;
        }
	}

	public void Raise() {
        if (m_raising)
            return;

		m_raising = true;
        if (breakableToBreak != null) {
            PlayerInput.instance.triggerBreakOnBreakable = breakableToBreak;
            PlayerInput.instance.triggerBreakPosition = breakableToBreakHitPosition;
        }
        // This field is cleared after the hand-off, so the later check in Update does not repeat
        // the assignment.
        breakableToBreak = null;
		for (var i = 0; i < m_chunks.Length; i++) {
			var geoChunk = m_chunks[i];
			// The start times are staggered by half a second: chunk 0 starts after 5 seconds,
			// chunk 1 after 5.5 seconds and chunk 3 after 6.5 seconds.
			geoChunk.Raise(5.0f + 0.5f * i);
            if (particles.Length > i) {
                if (particles[i] != null) { 
                    // The particle scale is multiplied by onBreakable.breakScale rather than set
                    // to it, so it compounds with the scale already on the particle transform.
                    particles[i].transform.localScale = new Vector3(particles[i].transform.localScale.x * onBreakable.breakScale,
                            particles[i].transform.localScale.y * onBreakable.breakScale,
                            particles[i].transform.localScale.z * onBreakable.breakScale);
                    particles[i].transform.position = geoChunk.m_transform.position;
                    particles[i].Play();
                }
            }
		}

        foreach (var trash in cardSpawners) {
            trash.Spawn();
        }
	}
}
