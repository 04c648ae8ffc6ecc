/// <summary>
/// Lets an object expose an update step, OnUpdate, which its caller runs with a float time step.
/// </summary>
public interface IManagedUpdateBehaviour {
    void OnUpdate(float deltaTime);
}
