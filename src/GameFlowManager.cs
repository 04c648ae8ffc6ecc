/*
 * The flow of the game as gameplay reads it: the platform it runs on and whether two players play.
 */
using UnityEngine;

public class GameFlowManager : MonoBehaviour
{
    public static GameFlowManager _singleton;
    public bool IsTwoPlayerMode;

    public static GameFlowManager Singleton
    {
        get
        {
            if (_singleton == null)
            {
                _singleton = new GameObject("GameFlowManager").AddComponent<GameFlowManager>();
            }
            return _singleton;
        }
    }

    public UpdateManager.PlatformType Platform
    {
        get { return UpdateManager.Platform; }
    }
}
