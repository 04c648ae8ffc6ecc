/*
 * Calls subscribed behaviours from one place for Update, LateUpdate and FixedUpdate. Each kind has
 * a list that keeps call order, a hash set for membership, and pending add and remove sets. While
 * a pass runs, its active flag is true, and subscribe and unsubscribe only edit the pending sets.
 * Those are applied after the pass, so the list is never changed while it is being walked. The
 * static methods forward to the singleton Instance.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public partial class UpdateManager : Singleton<UpdateManager>
{
    /// <summary>
    /// Call order. New members are appended at the end.
    /// </summary>
    public List<IManagedUpdateBehaviour> _updateBehaviours;
    public List<IManagedLateUpdateBehaviour> _lateUpdateBehaviours;
    public List<IManagedFixedUpdateBehaviour> _fixedUpdateBehaviours;

    /// <summary>
    /// Membership for each kind, mirroring the lists.
    /// </summary>
    public HashSet<IManagedUpdateBehaviour> _updateBehaviourHashSet;
    public HashSet<IManagedLateUpdateBehaviour> _lateUpdateBehaviourHashSet;
    public HashSet<IManagedFixedUpdateBehaviour> _fixedUpdateBehaviourHashSet;

    /// <summary>
    /// Removals and additions requested during a pass, applied once it ends.
    /// </summary>
    public HashSet<IManagedUpdateBehaviour> _updateBehavioursToRemoveHashSet;
    public HashSet<IManagedLateUpdateBehaviour> _lateUpdateBehavioursToRemoveHashSet;
    public HashSet<IManagedFixedUpdateBehaviour> _fixedUpdateBehavioursToRemoveHashSet;

    public HashSet<IManagedUpdateBehaviour> _updateBehavioursToAddHashSet;
    public HashSet<IManagedLateUpdateBehaviour> _lateUpdateBehavioursToAddHashSet;
    public HashSet<IManagedFixedUpdateBehaviour> _fixedUpdateBehavioursToAddHashSet;

    /// <summary>
    /// True only while that kind's pass is running.
    /// </summary>
    public bool _updateActive = false;
    public bool _lateUpdateActive = false;
    public bool _fixedUpdateActive = false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SubscribeToUpdate_Internal(IManagedUpdateBehaviour behaviour)
    {

        // Outside a pass the change is immediate. HashSet.Add ignores a duplicate but List.Add
        // does not, so a second subscribe appends a second list entry.
        if (!_updateActive)
        {
            _updateBehaviourHashSet.Add(behaviour);
            _updateBehaviours.Add(behaviour);
        }
        else if (!_updateBehavioursToRemoveHashSet.Remove(behaviour) || !_updateBehaviourHashSet.Contains(behaviour))
            _updateBehavioursToAddHashSet.Add(behaviour);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SubscribeToLateUpdate_Internal(IManagedLateUpdateBehaviour behaviour)
    {
        if (!_lateUpdateActive)
        {
            _lateUpdateBehaviourHashSet.Add(behaviour);
            _lateUpdateBehaviours.Add(behaviour);
        }
        else if (!_lateUpdateBehavioursToRemoveHashSet.Remove(behaviour) || !_lateUpdateBehaviourHashSet.Contains(behaviour))
            _lateUpdateBehavioursToAddHashSet.Add(behaviour);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SubscribeToFixedUpdate_Internal(IManagedFixedUpdateBehaviour behaviour)
    {

        if (!_fixedUpdateActive)
        {
            _fixedUpdateBehaviourHashSet.Add(behaviour);
            _fixedUpdateBehaviours.Add(behaviour);
        }
        else if (!_fixedUpdateBehavioursToRemoveHashSet.Remove(behaviour) || !_fixedUpdateBehaviourHashSet.Contains(behaviour))
            _fixedUpdateBehavioursToAddHashSet.Add(behaviour);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UnsubscribeFromUpdate_Internal(IManagedUpdateBehaviour behaviour)
    {

        if (_updateActive)
        {
            // During a pass, a queued addition is cancelled if there is one. Otherwise the
            // behaviour is queued for removal, so subscribe then unsubscribe in one pass changes
            // nothing.
            if (!_updateBehavioursToAddHashSet.Remove(behaviour))
                _updateBehavioursToRemoveHashSet.Add(behaviour);
        }
        else
        {
            _updateBehaviourHashSet.Remove(behaviour);
            // List.Remove takes out only the first matching entry.
            _updateBehaviours.Remove(behaviour);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UnsubscribeFromLateUpdate_Internal(IManagedLateUpdateBehaviour behaviour)
    {

        if (_lateUpdateActive)
        {
            if (!_lateUpdateBehavioursToAddHashSet.Remove(behaviour))
                _lateUpdateBehavioursToRemoveHashSet.Add(behaviour);
        }
        else
        {
            _lateUpdateBehaviourHashSet.Remove(behaviour);
            _lateUpdateBehaviours.Remove(behaviour);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UnsubscribeFromFixedUpdate_Internal(IManagedFixedUpdateBehaviour behaviour)
    {

        if (_fixedUpdateActive)
        {
            if (!_fixedUpdateBehavioursToAddHashSet.Remove(behaviour))
                _fixedUpdateBehavioursToRemoveHashSet.Add(behaviour);
        }
        else
        {
            _fixedUpdateBehaviourHashSet.Remove(behaviour);
            _fixedUpdateBehaviours.Remove(behaviour);
        }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        // No try/finally: if the pass throws, the flag stays true and the pending changes are not
        // applied.
        _updateActive = true;
        ManagedUpdate();
        _updateActive = false;

        // Removals are applied before additions. Added behaviours join the end of the list and run
        // from the next pass on.
        foreach (var r in _updateBehavioursToRemoveHashSet)
            _updateBehaviourHashSet.Remove(r);
        foreach (var r in _updateBehavioursToRemoveHashSet)
            _updateBehaviours.Remove(r);

        foreach (var r in _updateBehavioursToAddHashSet)
            _updateBehaviourHashSet.Add(r);
        foreach (var r in _updateBehavioursToAddHashSet)
            _updateBehaviours.Add(r);

        // Cleared so the next pass starts with no pending changes.
        _updateBehavioursToAddHashSet.Clear();
        _updateBehavioursToRemoveHashSet.Clear();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LateUpdate()
    {
        // Same deferral scheme as Update, for the late pass.
        _lateUpdateActive = true;
        ManagedLateUpdates();
        _lateUpdateActive = false;

        foreach (var r in _lateUpdateBehavioursToRemoveHashSet)
            _lateUpdateBehaviourHashSet.Remove(r);
        foreach (var r in _lateUpdateBehavioursToRemoveHashSet)
            _lateUpdateBehaviours.Remove(r);

        foreach (var r in _lateUpdateBehavioursToAddHashSet)
            _lateUpdateBehaviourHashSet.Add(r);
        foreach (var r in _lateUpdateBehavioursToAddHashSet)
            _lateUpdateBehaviours.Add(r);

        _lateUpdateBehavioursToAddHashSet.Clear();
        _lateUpdateBehavioursToRemoveHashSet.Clear();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FixedUpdate()
    {
        // Same deferral scheme as Update, for the fixed pass.
        _fixedUpdateActive = true;
        ManagedFixedUpdates();
        _fixedUpdateActive = false;

        foreach (var r in _fixedUpdateBehavioursToRemoveHashSet)
            _fixedUpdateBehaviourHashSet.Remove(r);
        foreach (var r in _fixedUpdateBehavioursToRemoveHashSet)
            _fixedUpdateBehaviours.Remove(r);

        foreach (var r in _fixedUpdateBehavioursToAddHashSet)
            _fixedUpdateBehaviourHashSet.Add(r);
        foreach (var r in _fixedUpdateBehavioursToAddHashSet)
            _fixedUpdateBehaviours.Add(r);

        _fixedUpdateBehavioursToAddHashSet.Clear();
        _fixedUpdateBehavioursToRemoveHashSet.Clear();
    }

    /// <summary>
    /// Each call resolves Instance again before forwarding.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SubscribeToUpdate( IManagedUpdateBehaviour behaviour) => Instance.SubscribeToUpdate_Internal(behaviour);
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SubscribeToLateUpdate( IManagedLateUpdateBehaviour behaviour) => Instance.SubscribeToLateUpdate_Internal(behaviour);
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SubscribeToFixedUpdate( IManagedFixedUpdateBehaviour behaviour) => Instance.SubscribeToFixedUpdate_Internal(behaviour);
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnsubscribeFromUpdate(IManagedUpdateBehaviour behaviour) => Instance.UnsubscribeFromUpdate_Internal(behaviour);
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnsubscribeFromLateUpdate(IManagedLateUpdateBehaviour behaviour) => Instance.UnsubscribeFromLateUpdate_Internal(behaviour);
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnsubscribeFromFixedUpdate(IManagedFixedUpdateBehaviour behaviour) => Instance.UnsubscribeFromFixedUpdate_Internal(behaviour);
}
