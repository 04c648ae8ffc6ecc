/*
 * Where the player stands: turns the transform it sits on into a file position to save.
 */
using UnityEngine;

public class PlayerLocation : MonoBehaviour
{
    public static PlayerLocation instance;

    private void Awake()
    {
        instance = this;
    }

    public Experimental.PlayerLocation.FilePosition CreateFilePosition()
    {
        return new Experimental.PlayerLocation.FilePosition { position = transform.position, rotation = transform.rotation };
    }
}
