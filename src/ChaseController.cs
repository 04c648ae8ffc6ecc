using System.Collections.Generic;
using UnityEngine;

public class ChaseController : MonoBehaviour
{ 
    public EnemyChaser chaser = default;
    public List<ChasePath> chasePaths = default;
    public bool debugDontRunChase = false;
    public Coroutine _chaseRoutine;
    public void DoChaseRoutine() { _chaseRoutine = StartCoroutine(ChaseRoutine()); }
}
