/*
 * The other half of UpdateManager: runs the subscribed behaviours each frame, late frame and fixed
 * step, makes its working sets when it wakes, and holds the platform and settings switches that the
 * options screens read.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public partial class UpdateManager
{
    public enum PlatformType { PC, Switch }

    /// <summary>The platform the build targets, from GameData.currentPlatform.</summary>
    public static PlatformType Platform => GameData.currentPlatform == global::Platform.SWITCH ? PlatformType.Switch : PlatformType.PC;

    /// <summary>Whether option texts are shown in their accessible wording.</summary>
    public static bool AccessibilityText;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        _updateBehaviours ??= new List<IManagedUpdateBehaviour>();
        _lateUpdateBehaviours ??= new List<IManagedLateUpdateBehaviour>();
        _fixedUpdateBehaviours ??= new List<IManagedFixedUpdateBehaviour>();
        _updateBehaviourHashSet ??= new HashSet<IManagedUpdateBehaviour>();
        _lateUpdateBehaviourHashSet ??= new HashSet<IManagedLateUpdateBehaviour>();
        _fixedUpdateBehaviourHashSet ??= new HashSet<IManagedFixedUpdateBehaviour>();
        _updateBehavioursToRemoveHashSet ??= new HashSet<IManagedUpdateBehaviour>();
        _lateUpdateBehavioursToRemoveHashSet ??= new HashSet<IManagedLateUpdateBehaviour>();
        _fixedUpdateBehavioursToRemoveHashSet ??= new HashSet<IManagedFixedUpdateBehaviour>();
        _updateBehavioursToAddHashSet ??= new HashSet<IManagedUpdateBehaviour>();
        _lateUpdateBehavioursToAddHashSet ??= new HashSet<IManagedLateUpdateBehaviour>();
        _fixedUpdateBehavioursToAddHashSet ??= new HashSet<IManagedFixedUpdateBehaviour>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ManagedUpdate()
    {
        float dt = UnityEngine.Time.deltaTime;
        foreach (var b in _updateBehaviours)
            if (!_updateBehavioursToRemoveHashSet.Contains(b)) b.OnUpdate(dt);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ManagedLateUpdates()
    {
        foreach (var b in _lateUpdateBehaviours)
            if (!_lateUpdateBehavioursToRemoveHashSet.Contains(b)) b.OnLateUpdate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ManagedFixedUpdates()
    {
        float dt = UnityEngine.Time.fixedDeltaTime;
        foreach (var b in _fixedUpdateBehaviours)
            if (!_fixedUpdateBehavioursToRemoveHashSet.Contains(b)) b.OnFixedUpdate(dt);
    }

    /// <summary>Applies the changed options.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UpdateSettings() => GameDataManager.ApplyPrefs();
}
