/// <summary>
/// Lets an object expose a late-update step, OnLateUpdate, which other code calls with no
/// arguments.
/// </summary>
public interface IManagedLateUpdateBehaviour {
    void OnLateUpdate();
}
