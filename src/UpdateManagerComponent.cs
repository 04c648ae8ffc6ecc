/*
 * Short form through which a behaviour joins or leaves the UpdateManager's per-frame updates.
 */
public static class UpdateManagerComponent
{
    public static void Add(IManagedUpdateBehaviour behaviour) => UpdateManager.SubscribeToUpdate(behaviour);
    public static void Remove(IManagedUpdateBehaviour behaviour) => UpdateManager.UnsubscribeFromUpdate(behaviour);
}
