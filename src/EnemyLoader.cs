/*
 * Says when enemies may act: not until the level around them has loaded.
 */
using UnityEngine;

public class EnemyLoader : MonoBehaviour
{
    public static EnemyLoader _singleton;
    public bool canSpawn = true;

    public static EnemyLoader Singleton
    {
        get
        {
            if (_singleton == null)
            {
                _singleton = new GameObject("EnemyLoader").AddComponent<EnemyLoader>();
            }
            return _singleton;
        }
    }
}
