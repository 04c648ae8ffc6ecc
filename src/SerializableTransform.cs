/*
 * Captures a transform's world position, world rotation and local scale, and applies them to
 * another object's transform on load. Save writes into the existing wrapper fields, so those must
 * already be created.
 */
using System.Runtime.CompilerServices;

[System.Serializable]
public class SerializableTransform
{
    public SerializableVector3 position;
    public SerializableVector3 localScale;
    public SerializableQuaternion rotation;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(UnityEngine.Transform t)
    {
        position.Save(t.position);
        localScale.Save(t.localScale);
        rotation.Save(t.rotation);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Load(UnityEngine.GameObject obj)
    {
        obj.transform.position = position.Load();
        obj.transform.localScale = localScale.Load();
        obj.transform.rotation = rotation.Load();
    }
}
