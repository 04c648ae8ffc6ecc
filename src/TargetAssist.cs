#if UNITY_EDITOR
using UnityEditor;
#endif
using System.Collections.Generic;
using UnityEngine;
using BodyPartAlt = Player.BodyPartAlt;

public class TargetAssist : MonoBehaviour
{
    public class TargetValues
    {
        public TargetPoint Target;
        public Vector3 Direction;
        public float Distance;
        public float DotAngle;
        public float Angle;
        public float AngleToEdge;
        public float Metric;
        public void Reset()
        {
            Target = null;
            Direction = Vector3.zero;
            Distance = 0.0f;
            DotAngle = 0.0f;
            Angle = 0.0f;
            AngleToEdge = 0.0f;
            Metric = 0.0f;
        }
    }

    public ParticleSystem lockOnParticle;

    public Transform PlayerView;
    public MouseLook MouseLookX, MouseLookY;

    [Range(0, 180)]
    public float Degrees = 60;
    [Range(0, 1)]
    public float DampenIntensity = 0.2f;
    [Range(0, 1)]
    public float Stickiness = 0.15f;
    [Range(0, 1)]
    public float AngleAssist = 1.0f;
    [Range(0, 1)]
    public float MasterAssistIntensity = 0.5f;
    public bool LockOnToggle = false;

    public bool Disable = false;

    // dot of dir.normalized and forward
    public float _angleDotMax;
    // last input magnitude of both axis
    public float _lastInputMag;
    // accel in input magnitude
    public float _inputMagAccelAvg;
    // weight value of moving toward target's arc
    public float _targetArcSpeedAvg;
    // when player is dampening, ramp this value
    public float _dampenRamp;
    // past strafe dir, applying strafe lock when input is lost
    public float _strafeLockRamp;
    // last target dir
    public Vector3 _lastTargetDir;

    public List<TargetValues> _targetsInAngle;
    public List<TargetValues> _targetsInView;
    public List<TargetValues> _targetsValuePool;

    public BaseDamageable m_damageTarget;

    public TargetPoint _highlightedTarget;
    public TargetPoint _targetLocked;
    public bool _targetSelectionReset = false;

    public bool m_mustReleaseToggleHeld = false;
    public bool m_targetWasLocked = false;

    public TargetPoint GetHighlightedTarget()
    {
        return _highlightedTarget;
    }

    public TargetPoint GetLockedOnTarget()
    {
        return _targetLocked;
    }

    public void Start()
    {
        MouseLookX = PlayerView.GetComponent<MouseLook>();
        MouseLookY = MouseLookX.child.GetComponent<MouseLook>();
        _targetsInAngle = new List<TargetValues>();
        _targetsInView = new List<TargetValues>();
        _targetsValuePool = new List<TargetValues>();
    }

    public void LoadPrefs()
    {
        if (RM.ui)
        {
            LockOnToggle = RM.ui.lockOnTargetToggle.GetValue<bool>();
        }
    }

    public TargetValues InstanceTargetFromPool()
    {
        TargetValues target;
        if (_targetsValuePool.Count > 0)
        {
            target = _targetsValuePool[0];
            _targetsValuePool.RemoveAt(0);
            target.Reset();
            return target;
        }

        target = new TargetValues();
        target.Reset();
        return target;
    }

    public void RecycleTargetsToPool()
    {
        for (int i = _targetsInView.Count - 1; i >= 0; i--)
        {
            _targetsValuePool.Add(_targetsInView[i]);
            _targetsInView.RemoveAt(i);
        }
        for (int i = _targetsInAngle.Count - 1; i >= 0; i--)
        {
            _targetsValuePool.Add(_targetsInAngle[i]);
            _targetsInAngle.RemoveAt(i);
        }
    }

    public void InsertTargetInView(ref Vector3 viewPos, ref Vector3 viewDir, TargetPoint target)
    {
        int count = _targetsInView.Count;
        int index = count;
        if (count == 0)
        {
            _targetsInView.Insert(0, InstanceTargetFromPool());
        }
        else
        {
            bool successToInsert = false;
            for (int iSort = 0; iSort < count; ++iSort)
            {
                if (target.position.y > _targetsInView[iSort].Target.position.y)
                {
                    _targetsInView.Insert(iSort, InstanceTargetFromPool());
                    index = iSort;
                    successToInsert = true;
                    break;
                }
            }

            if (!successToInsert)
            {
                _targetsInView.Add(InstanceTargetFromPool());
            }
        }

        _targetsInView[index].Target = target;
        _targetsInView[index].Direction = (target.position - viewPos).normalized;
        _targetsInView[index].DotAngle = Vector3.Dot(viewDir, _targetsInView[index].Direction);
        _targetsInView[index].Angle = Vector3.Angle(viewDir, _targetsInView[index].Direction);
        _targetsInView[index].AngleToEdge = 0.0f;
        _targetsInView[index].Distance = Vector3.Distance(viewPos, target.position);
        _targetsInView[index].Metric = 0.0f;
    }

	public void Update () 
    {
        if (!LockOnToggle) m_targetWasLocked = false;

        if (_targetSelectionReset)
        {
            _targetSelectionReset = false;
            ResetTargeting();
        }

        if (Disable) return;

        if (m_mustReleaseToggleHeld)
        {
            if (!RM.ui.lockOnTargetToggle.isPressed)
                m_mustReleaseToggleHeld = false;

            return;
        }

        if (RM.ui.lockOnTargetToggle.justPressedThisFrame)
        {
            m_mustReleaseToggleHeld = true;
            LockOnToggle = !LockOnToggle;
            if (LockOnToggle) m_targetWasLocked = true;
        }

        if (m_targetWasLocked && _targetLocked == null)
        {
            // There should be a target which was locked, but became null!  Let's reset the whole system
            ResetTargeting();
        }

        if (!m_targetWasLocked)
        {
            _highlightedTarget = null;
            _targetLocked = null;
        }

        if (LockOnToggle)
        {
            if (_targetLocked != null)
            {
                if (!IsInLockOnRange(_targetLocked))
                {
                    ResetTargeting();
                }
                else
                {
                    if (_targetLocked.isDisabled)
                    {
                        _targetSelectionReset = true;
                    }
                }
            }
        }
        else
        {
            _highlightedTarget = null;
            _targetLocked = null;
        }

        Vector3 viewPos = PlayerView.position;
        Vector3 viewDir = PlayerView.forward;

        _angleDotMax = Mathf.Cos(Degrees * Mathf.Deg2Rad);
        _targetsInAngle.Clear();
        _targetsInView.Clear();

        // 1st pass; angle
        TargetPoint[] targets = TargetPoint.Targets.ToArray();
        int count = targets.Length;
        for (int is0 = 0; is0 < count; ++is0)
        {
            if (targets[is0].isDisabled || !targets[is0].gameObject.activeInHierarchy)
                continue;

            // First check angle to see if it's worth continuing to check
            Vector3 targetDir = (targets[is0].position - viewPos).normalized;

            float dot = Vector3.Dot(viewDir, targetDir);
            if (dot < _angleDotMax)
                continue;

            _targetsInAngle.Add(InstanceTargetFromPool());
            _targetsInAngle[_targetsInAngle.Count - 1].Target = targets[is0];
            _targetsInAngle[_targetsInAngle.Count - 1].Direction = targetDir;
            _targetsInAngle[_targetsInAngle.Count - 1].DotAngle = dot;
            _targetsInAngle[_targetsInAngle.Count - 1].Angle = Vector3.Angle(viewDir, targetDir);
            _targetsInAngle[_targetsInAngle.Count - 1].AngleToEdge = 0.0f;
            _targetsInAngle[_targetsInAngle.Count - 1].Distance = Vector3.Distance(viewPos, targets[is0].position);
            _targetsInAngle[_targetsInAngle.Count - 1].Metric = 0.0f;
        }
        if (m_targetWasLocked && _targetLocked != null)
        {

        }
        else
        {
            if (_targetsInAngle.Count < 1)
            {
                if (_targetsInView.Count > 0)
                {
                    _targetLocked = _targetsInView[_targetsInView.Count - 1].Target;
                }
                else
                {
                    _targetSelectionReset = true;
                    _lastTargetDir = Vector3.zero;
                    RecycleTargetsToPool();
                    return;
                }
            }
            else
            {
                float distValueMin = 999999.0f;
                float distValueMax = 0.0f;

                int iInAngleCount = _targetsInAngle.Count;
                for (int iInAngle = 0; iInAngle < iInAngleCount; ++iInAngle)
                {
                    distValueMin = Mathf.Min(distValueMin, _targetsInAngle[iInAngle].Distance);
                    distValueMax = Mathf.Max(distValueMax, _targetsInAngle[iInAngle].Distance);
                }
                if (distValueMax - distValueMin < Mathf.Epsilon)
                    distValueMax = distValueMin + 0.5f;

                distValueMax -= distValueMin;
                RaycastHit hit;

                for (int iInAngle = 0; iInAngle < iInAngleCount; ++iInAngle)
                {
                    TargetValues tt = _targetsInAngle[iInAngle];
                    Vector3 toTarget = (tt.Target.position - viewPos);
                    Ray ray = new Ray(viewPos, toTarget.normalized);
                    if (Physics.Raycast(ray, out hit, Mathf.Infinity, GameManager.Instance.interactableLayers))
                    {
                        EnemyType enemyType = hit.collider.GetComponentInParent<EnemyType>();
                        if (enemyType && enemyType == tt.Target.agent)
                        {
                            if (_highlightedTarget != tt.Target)
                            {
                                _highlightedTarget = tt.Target;
                                RM.ui.TriggerLockOnUIReaction(true, false);
                            }

                            if (LockOnToggle)
                            {
                                _targetLocked = tt.Target;
                                m_damageTarget = GameInfo.GetDamageable(_targetLocked.agent, BodyPartAlt.TargetPoint);
                                if(m_damageTarget) m_damageTarget.isTargetedToLockOn = true;
                                RM.ui.TriggerLockOnUIReaction(false, true);
                            }
                            else
                            {
                                if (_targetLocked != null)
                                {
                                    _targetLocked = null;
                                    RM.ui.TriggerLockOnUIReaction(false, false);
                                }
                            }

                            InsertTargetInView(ref viewPos, ref viewDir, tt.Target);
                        }
                    }

                    float distPer = Mathf.Clamp01((tt.Distance - distValueMin) / distValueMax);
                    float angle = Mathf.LerpUnclamped(
                        Mathf.Lerp(-0.7f, -0.3f, AngleAssist),
                        Mathf.Lerp(1, 2, AngleAssist),
                        distPer);

                    _targetsInAngle[iInAngle].Metric = _targetsInAngle[iInAngle].DotAngle + angle;
                }


                if (_targetsInAngle.Count > 1)
                    _targetsInAngle.Sort((a, b) => { return b.Metric.CompareTo(a.Metric); });

                if (_targetsInAngle.Count > 0 && !m_targetWasLocked && IsInLockOnRange(_targetsInAngle[0].Target))
                {
                    if (_targetLocked == null || _targetLocked != _targetsInAngle[0].Target)
                    {
                        _targetLocked = _targetsInAngle[0].Target;
                        m_damageTarget = GameInfo.GetDamageable(_targetLocked.agent, BodyPartAlt.TargetPoint);
                        if (m_damageTarget) m_damageTarget.isTargetedToLockOn = true;
                        if (m_targetWasLocked) m_targetWasLocked = false;
                        RM.ui.TriggerLockOnUIReaction(false, true);
                    }
                }
            }
        }

        for (int iIterCount = 0; iIterCount < count; iIterCount++)
        {
            if (targets[iIterCount] == _targetLocked)
            {
                Vector3 dirVec = targets[iIterCount].isHumanoid ? targets[iIterCount].agent.human.trueCenter.position : targets[iIterCount].agent.transform.position;

                if (m_damageTarget) m_damageTarget.isTargetedToLockOn = true;

                lockOnParticle.transform.position = dirVec;

                lockOnParticle.Play();
            }
            else
            {
                BaseDamageable damageable = targets[iIterCount].agent.GetDamageableForBodyPart(Player.BodyPartAlt.None);
                if (damageable) damageable.isTargetedToLockOn = false;
            }
        }

        RecycleTargetsToPool();
    }

    public bool IsInLockOnRange(TargetPoint tar)
    {
        if (tar != null)
        {
            float dist = (tar.position - PlayerView.position).sqrMagnitude;
            float range = Mathf.Lerp(4, 8, Stickiness);
            return dist < (range * range);
        }

        return false;
    }

    public void ResetTargeting()
    {
        _highlightedTarget = null;
        _targetLocked = null;

        RM.ui.TriggerLockOnUIReaction(false, false);
    }
}
