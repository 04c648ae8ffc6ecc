using UnityEngine;
using UnityEngine.Playables;

public class CharacterRunner : MonoBehaviour
{
    public PlayableDirector playableDir;

    public bool _hasPlayed = false;

    public float debugRunLineDist = 10f;

    public Color debugRunLineColor = Color.yellow;

    // Start is called before the first frame update
    public void Start()
    {
        
    }

    public void OnDrawGizmos()
    { // Note this doesn't actually use the directors run info as it's using a character controller and has it's own stuff
      // Also when dealing with chasers you may not need to directly set the value yourself, just use wait, run, etc
        Gizmos.color = debugRunLineColor;
        Vector3 p0 = playableDir.transform.position;
        Vector3 moveDir = playableDir.transform.forward * debugRunLineDist;
        Vector3 p1 = moveDir + p0;
        Gizmos.DrawLine(p0, p1);

        Vector3 l2 = (moveDir.normalized * 0.2f);
        Gizmos.DrawLine(p1, p1 - l2 - Vector3.right * l2.magnitude * 0.5f);
        Gizmos.DrawLine(p1, p1 - l2 + Vector3.right * l2.magnitude * 0.5f);
    }
}
