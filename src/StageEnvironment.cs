/*
 * The stage's environment, which knows the enemy encounter that runs in it.
 */
using UnityEngine;

public class StageEnvironment : MonoBehaviour
{
    public static StageEnvironment _instance;
    public EnemyEncounter _enemyEncounter;

    public static StageEnvironment instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("StageEnvironment").AddComponent<StageEnvironment>();
            }
            return _instance;
        }
    }
}
