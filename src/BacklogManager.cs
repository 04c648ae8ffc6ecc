/*
 * The backlog (archive) the player is in, named by its id.
 */
using UnityEngine;

public class BacklogManager : MonoBehaviour
{
    public static BacklogManager instance;

    public string backlogID;

    private void Awake()
    {
        instance = this;
    }
}
