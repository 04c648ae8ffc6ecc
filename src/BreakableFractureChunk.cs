/*
 * One piece of a fractured mesh. Before the break it is pushed out from its start position by the
 * parent's fracture amount plus a per-chunk jitter. Once dislodged it becomes a gravity rigidbody
 * with a random lifetime, flickers late in that lifetime, then destroys itself and tells ParentFX.
 * Setup runs once, from whichever of Start or the parent calls it first.
 */
using UnityEngine;

public class BreakableFractureChunk : MonoBehaviour
{
    public Collider _collider;

    public Renderer _renderer;

    public Rigidbody _rigidbody;

    public float _lifetime;

    public float _lifetimeMax;

    // timing stuff
    public const float LIFETIME_MIN = 0.8f;
    public const float LIFETIME_MAX = 1.6f;
    public bool _flickerAnimation;
    public const float FLICKER_INTERVAL_MIN = 0.5f;
    public const float FLICKER_INTERVAL_MAX = 0.05f;
    public const float FLICKER_DURATION = 0.02f;
    public float _flickerTimer;
    public bool _isFlickering;
    public float _flickerStartRatio;
    public const float FRACTURE_RADIUS_MULTIPLY = 5f;

    public Vector3 _startPosition;

    public bool _dislodged;

    public BreakableFractureFX ParentFX { get; set; } // Additional Reference to the parent

    public float _hash;

    public bool _setupComplete;
    public bool Dislodged => _dislodged;

    public void Start()
    {
        Setup();
    }

    public void Setup()
    {
        if (!_setupComplete)
        {
            _startPosition = base.transform.localPosition;
            float positionSum = base.transform.position.x + base.transform.position.y + base.transform.position.z;
            // The hash offsets each chunk's jitter phase by mixing its world position sum with a
            // random factor.
            _hash = positionSum * UnityEngine.Random.Range(0.0001f, 1f);
            _setupComplete = true;
        }
    }

    // Align lifetime cycle and animation parameters to BreakableFractureFX
    public void SetupLifetime(Vector2 lifetimeRange, float flickerRatio = 0.5f)
    {
        _lifetimeMax = UnityEngine.Random.Range(lifetimeRange.x, lifetimeRange.y);
        _lifetime = _lifetimeMax;
        _flickerStartRatio = flickerRatio;
        _isFlickering = false;
    }

    public void UpdateDislodgedState(float deltaTime)
    {
        if (_lifetime > 0f)
        {
            // Animate and hide chunks
            if (!_flickerAnimation && _lifetime < (1f - _flickerStartRatio - deltaTime) * _lifetimeMax)
            {
                _flickerAnimation = true;
            }

            if (_flickerAnimation)
            {
                if (_isFlickering)
                {
                    _flickerTimer -= deltaTime;
                    if (_flickerTimer <= 0f)
                    {
                        _isFlickering = false;
                        SetPhysical(true);
                        SetVisible(true);
                    }
                }
                else
                {
                    _flickerTimer -= deltaTime;
                    if (_flickerTimer <= 0f)
                    {
                        // Hiding adds a random 0.05 to 0.5 s to the timer, since the constants are
                        // passed to Random.Range in that order.
                        _flickerTimer += UnityEngine.Random.Range(FLICKER_INTERVAL_MAX, FLICKER_INTERVAL_MIN);
                        _isFlickering = true;
                        SetVisible(false);
                        SetPhysical(false);
                    }
                }
            }

            _lifetime -= deltaTime;
        }
        else
        {
            // Destroy takes effect after the current frame, so ParentFX can still be handed this
            // chunk in the same call.
            UnityEngine.Object.Destroy(base.gameObject);
            if (ParentFX != null) ParentFX.NotifyChunkDestroyed(this); // IMPORTANT: This needs to be called every destruction...
            base.enabled = false;
        }
    }

    public void UpdateFracture(float fractureAmount, float decomposeRadius, float jitterAmount, float jitterDist, float jitterFreq)
    {
        float jitterPhase = Time.time * jitterFreq + _hash;
        // Displacement grows with the square of fractureAmount, plus a jitter from three sines at
        // different rates. The jitter ramps in up to fractureAmount 0.25 and is at full strength
        // above that.
        float displacement = fractureAmount * fractureAmount;
        displacement += jitterAmount * jitterDist * (Mathf.Sin(jitterPhase * 0.9f) + Mathf.Sin(jitterPhase * 1.1f) + Mathf.Sin(jitterPhase * 1.7f)) * Mathf.Clamp01(fractureAmount * 4f);
        // The chunk moves outward along its start offset. For example, fractureAmount 0.5 with no
        // jitter gives displacement 0.25, so with decomposeRadius 2 the chunk sits at 1.5 times
        // its start position.
        base.transform.localPosition = _startPosition * (1f + displacement * decomposeRadius);
    }

    public void SetVisible(bool visible)
    {
        _renderer.enabled = visible;
    }

    public void SetPhysical(bool physical)
    {
        _collider.enabled = physical;
    }

    public void DislodgeChunk()
    {
        _dislodged = true;
        SetPhysical(physical: true);
        // Dislodging starts a fresh random lifetime of 0.8 to 1.6 s and hands the rigidbody to
        // physics.
        _lifetime = UnityEngine.Random.Range(LIFETIME_MIN, LIFETIME_MAX);
        _rigidbody.isKinematic = false;
        _rigidbody.useGravity = true;
    }

    // Reset the chunk configuration to bypass LateUpdate after receiving a post-fracture request
    public void Reset()
    {
        // Puts the chunk back to unbroken: kinematic, visible and solid, with flicker off and a
        // new lifetime from the default range.
        _dislodged = false;
        SetPhysical(physical: true);
        SetVisible(true);
        _rigidbody.isKinematic = true;
        _flickerAnimation = false;
        SetupLifetime(new(LIFETIME_MIN, LIFETIME_MAX));
    }
}
