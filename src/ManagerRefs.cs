/*
 * Holds references to the level's shared managers: the update manager that drives managed
 * behaviours and the object of the character being played.
 */
using UnityEngine;

public class ManagerRefs : MonoBehaviour
{
    public static ManagerRefs Instance;
    public GameObject CurrentCharacterObject;

    public UpdateManager UpdateBehaviour
    {
        get { return UpdateManager.Instance; }
    }

    public void Awake()
    {
        Instance = this;
    }
}
