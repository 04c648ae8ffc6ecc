/*
 * A breakable crystal that draws a beam from its collider centre to a goal transform, or to its
 * own centre when no goal is set. It writes shader parameters and spreads 20 line points between
 * gradient offsets. LateUpdate rebuilds the beam only after the beam or goal moves, and shows it
 * only while this crystal, or its _base, is active. Dying fades the beam and switches linked
 * fracture effects on, fully fractured.
 */
using System.Collections;
using UnityEngine;

public partial class BreakableCrystal : Breakable
{
    public LineRenderer beam;

    public Material _beamMat;

    public const int LINE_POSITION_COUNT = 20;

    public const float LINE_MAX_DIST = 50f;

    public Renderer[] _crystalRenderers;

    public int _crystalTexID;

    public bool isExplosive;

    public const float EXPLOSIVE_FORCE = 1.5f;

    public const float EXPLOSIVE_FORCE_UP_RATIO = 0.6f;

    public Transform _crystalLineGoal;

    public Forcefield _forcefield;

    public BreakableFractureFX _additionalBreakable; // Enabled on destruction

    public BreakableFractureFX _additionalBreakable2; // Enabled on destruction

    public Texture2D defaultTexture;

    public Texture2D defaultExplosiveTexture;

    public Vector3 _lastCrystalLineGoal;

    public Vector3 _lastPosition;

    public const float BEAM_MOVE_UPDATE_THRESHOLD = 0.01f;

    public const float BEAM_FADE_TIME = 0.3f;

    public Vector3 CrystalLineGoal => _crystalLineGoal != null ? _crystalLineGoal.position : _collider.GetBounds().Center();//have to use this or something equivalent since unity apparently has an override on != null

    public override void Setup()
    {
        base.Setup();
        if (_crystalRenderers.Length != 0)
        {
            foreach (Renderer renderer in _crystalRenderers)
            {
                SetMaterialTexture(defaultTexture);
            }
        }
    }

    public void UpdateBeam()
    {
        var gradii = newTransformGradii();
        // Without a goal transform the end gradient is zeroed, so the beam runs all the way to the
        // goal point.
        if(_crystalLineGoal==null) gradii[1] = 0f;
        // Nothing is rebuilt while the beam transform and the goal stay exactly where they were at
        // the last build.
        if (_lastPosition==beam.transform.position && _lastCrystalLineGoal==CrystalLineGoal)
        {
            return;
        }
        beam.positionCount = LINE_POSITION_COUNT;
        if (_beamMat == null)
        {
            // The material instance is fetched once and cached for later builds.
            _beamMat = beam.materials[0];
        }

        _beamMat.SetFloat("_BeamStart", gradii[0]);
        _beamMat.SetFloat("_BeamEnd", gradii[1]);
        _beamMat.SetFloat("_BeamStrength", 1.112f);
        _beamMat.SetFloat("_BeamDistMin", BeamUtil.GetBeamWidth());
        _beamMat.SetFloat("_BeamDistMax", BeamUtil.GetBeamWidth2());
        _beamMat.SetFloat("_BeamUV", 0.125f);
        _beamMat.SetFloat("_BigBeam", 0f);
        _beamMat.SetVector("_BeamColor", new Vector4(0.8f, 1.8f, 8f, 1f));
        _beamMat.SetVector("_BeamDir", new Vector3(0f, 1f, 0f));
        _beamMat.SetFloat("_PosMaxDist", LINE_MAX_DIST);
        Vector3 from = _collider.GetBounds().Center();
        Vector3 to = CrystalLineGoal;
        float distance = Vector3.Distance(from, to);
        float beamLength = distance - gradii[0] - gradii[1];
        for (int i = 0; i < LINE_POSITION_COUNT; i++)
        {
            // Points run evenly from gradii[0] to distance minus gradii[1]. For example, distance
            // 10 with gradii 1 and 2 gives beamLength 7, so point 0 sits at t 0.1 and point 19 at
            // t (1 + 7) / 10 = 0.8.
            beam.SetPosition(i, Vector3.Lerp(from, to, (gradii[0] + (float)i * beamLength / 19f) / distance));
        }
        _lastPosition = beam.transform.position;
        _lastCrystalLineGoal = CrystalLineGoal;
    }

    public void SetLineGoal(Transform goal)
    {
        _crystalLineGoal = goal;
    }

    public void LateUpdate()
    {
        UpdateBeam();
        if (_base != null)
        {
            // With a _base set, beam visibility follows the base rather than this crystal.
            beam.enabled = _base.isActiveAndEnabled;
        }
        else
        {
            beam.enabled = isActiveAndEnabled;
        }
    }

    public override void Die(DamageSource damageSource = DamageSource.Unknown)
    {
        // Coroutines are stopped first, and the fade starts before base.Die runs.
        StopAllCoroutines();
        StartCoroutine(FadeBeam());
        base.Die(damageSource);
        if (isExplosive)
        {
            // Explosive crystals push each rigidbody within 12 units with an impulse of
            // EXPLOSIVE_FORCE and an up modifier of 0.9.
            foreach (Collider hit in Physics.OverlapSphere(_collider.bounds.center, 12f, Layers.MaskPhysical))
            {
                if (hit.TryGetComponent<Rigidbody>(out var component))
                {
                    component.AddExplosionForce(EXPLOSIVE_FORCE, _collider.bounds.center, 12f, 0.9f, ForceMode.Impulse);
                }
            }
            for (int i = 0; i < _crystalRenderers.Length; i++)
            {
                SetMaterialTexture(defaultExplosiveTexture);
            }
        }

        // Additional Component to handle crystals on either side of a break
        if(_additionalBreakable) {
            _additionalBreakable.gameObject.SetActive(true);
            _additionalBreakable.FractureAmount = 1f;
        }
        if(_additionalBreakable2) {
            _additionalBreakable2.gameObject.SetActive(true);
            _additionalBreakable2.FractureAmount = 1f;
        }
    }

    public IEnumerator FadeBeam() 
    {
        const float endIntensity = 0;

        float timeElapsed = 0;
        for (; timeElapsed < BEAM_FADE_TIME; timeElapsed += TimeManager.DeltaTime)
        {
            // Width drops linearly from 1 to 0 over BEAM_FADE_TIME, reaching 0.5 at 0.15 s. The
            // line after the loop pins it to exactly 0, since the loop can end short of it.
            beam.widthMultiplier = beam.widthMultiplier = Mathf.Lerp(1, endIntensity, timeElapsed / BEAM_FADE_TIME);
            yield return null;
        }
        beam.widthMultiplier = endIntensity;
    }
}
