/*
 * Drives a set of fracture chunks and a whole mesh through the managed update loop while enabled.
 * While intact, each update moves the chunks outward by the clamped fracture amount with jitter.
 * After Explode, each chunk runs its dislodged lifetime instead. Explode also pushes a parent
 * rigidbody, swaps the whole mesh for the chunks, dislodges them and applies the hide, destroy and
 * particle options.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class BreakableFractureFX : MonoBehaviour, IManagedUpdateBehaviour
{
    [Range(0f, 1f)]
    [SerializeField]
    public float _fractureAmount;

    public float _fractureDistance;

    public float _fractureRadius;

    public GameObject _wholeMesh;

    public BreakableFractureChunk[] _chunks;

    public HashSet<BreakableFractureChunk> _activeChunks;
    public HashSet<BreakableFractureChunk> _chunksToRemove;

    [Range(0f, 1f)]
    public float _jitterAmount;

    public float _jitterDist;

    public float _jitterFreq;

    // States
    public bool _broken;

    // On break options for when this is attached to things...
    public GameObject[] _hideOnBreak;
    public UnityEngine.Object[] _destroyOnBreak;
    public ParticleSystem _particlesOnBreak;

    public bool _performUpdateFracture;

    [Tooltip("If these values are positive, override the randomized range of lifetime values for chunks. X = min lifetime, Y = max lifetime")]
    public Vector2 chunkLifetimeRangeOverride;
    [Tooltip("If this value is over 0, begin the flicker at this particular percent through the chunks lifetime.")]
    [Range(0f, 1f)]
    public float chunkFlickerStartRatioOverride;

    public const int CHUNK_SKIP_COUNT = 2;

    public float FractureAmount
    {
        get
        {
            return _fractureAmount;
        }
        set
        {
            // Values outside 0 to 1 are clamped, so 1.3 becomes 1 and -0.2 becomes 0.
            if (value < 0f)
            {
                value = 0f;
            }

            if (value > 1f)
            {
                value = 1f;
            }

            _fractureAmount = value;
        }
    }

    public void Start()
    {
        for (int i = 0; i < _chunks.Length; i++)
        {
            _chunks[i].Setup();
            // Each chunk gets a back-reference so it can report its own destruction.
            _chunks[i].ParentFX = this;
        }
    }

    public void OnEnable()
    {
        // Subscription is skipped when the manager or its update behaviour is missing, and then no
        // OnUpdate calls arrive through this path.
        if (ManagerRefs.Instance != null && ManagerRefs.Instance.UpdateBehaviour != null)
        {
            ManagerRefs.Instance.UpdateBehaviour.SubscribeToUpdate_Internal(this);
        }
    }

    public void OnDisable()
    {
        if (ManagerRefs.Instance != null && ManagerRefs.Instance.UpdateBehaviour != null)
        {
            ManagerRefs.Instance.UpdateBehaviour.UnsubscribeFromUpdate_Internal(this);
        }
    }

    public void OnUpdate(float deltaTime)
    {
        ClearDestroyedChunks();
        if (_broken)
        {
            foreach (BreakableFractureChunk chunk in _chunks)
            {
                chunk.UpdateDislodgedState(deltaTime);
            }
        }
        else
        {
            float fractureAmountSquared = FractureAmount * FractureAmount;
            // The spread radius uses the squared amount: amount 0.5, distance 2 and radius 3 give
            // 2 * 3 * 0.25 = 1.5. Each chunk then squares the amount again on its side.
            float decomposeRadius = _fractureDistance * _fractureRadius * Mathf.Clamp01(fractureAmountSquared);
            foreach (BreakableFractureChunk chunk in _chunks)
            {
                chunk.UpdateFracture(FractureAmount, decomposeRadius, _jitterAmount, _jitterDist, _jitterFreq);
            }
        }
    }

    public void ExplodeDefault()
    {
        // The default explosion uses the barrel push force of 80, radius 10 and up modifier 1,
        // centred on this transform.
        Explode(BreakableBarrel.barrelExplosionPushForce, base.transform.position, Breakable.FRACTURE_EXPLODE_RADIUS, Breakable.FRACTURE_EXPLODE_UP_MODIFIER);
    }

    public void Explode(float explosionForce, Vector3 explosionOrigin, float explosionRadius, float upModifier)
    {
        Rigidbody parentRigidbody = GetComponentInParent<Rigidbody>(); // base.transform.parent is our BreakableX object
        if (parentRigidbody != null)
        {
            // Radius 0 makes Unity's AddExplosionForce apply the full force whatever the distance.
            parentRigidbody.AddExplosionForce(explosionForce, explosionOrigin, 0f, upModifier);
        }

        // SetSingleMeshVisible(false) hides the whole mesh and activates every chunk, so the
        // chunks are active before they are dislodged below.
        SetSingleMeshVisible(false);
        _broken = true;
        if (_wholeMesh != null)
        {
            _wholeMesh.SetActive(value: false);
        }

        // Needed for the new-style chunk fracture animation
        foreach (BreakableFractureChunk chunk in _chunks)
        {
            chunk.DislodgeChunk();
        }


        // Each listed GameObject is deactivated, and each object in _destroyOnBreak is destroyed.
        if (_hideOnBreak.Length > 0)
        {
            for (int i = 0; i < _hideOnBreak.Length; i++)
            {
                _hideOnBreak[i].SetActive(false);
            }
        }


        if (_destroyOnBreak.Length > 0)
        {
            for (int i = 0; i < _destroyOnBreak.Length; i++)
            {
                Destroy(_destroyOnBreak[i]);
            }
        }

        if (_particlesOnBreak != null)
        {
            _particlesOnBreak.Play();
        }
    }

    // This can be used to leave off the explosion-based fracturing but keep the single mesh hiding behavior
    public void SetSingleMeshVisible(bool singleMesh)
    {
        // true shows the whole mesh and deactivates every chunk; false does the reverse.
        if (_wholeMesh != null)
        {
            _wholeMesh.SetActive(singleMesh);
        }
        foreach (BreakableFractureChunk chunk in _chunks)
        {
            chunk.gameObject.SetActive(!singleMesh);
        }
    }
}
