/*
 * Drives an EnemyChaser through a list of ChasePaths in a coroutine, setting its position, facing
 * and chase state directly each frame. DoChaseRoutine starts the routine and keeps its handle, and
 * the routine clears that handle when it ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChaseController : MonoBehaviour
{ 
    public EnemyChaser chaser = default;
    public List<ChasePath> chasePaths = default;
    public bool debugDontRunChase = false;
    public Coroutine _chaseRoutine;
    public void DoChaseRoutine() { _chaseRoutine = StartCoroutine(ChaseRoutine()); }

    // Runs the chaser along each chase path in turn, then waits at the path's wait position.
    public System.Collections.IEnumerator ChaseRoutine()
    {
        // Skipping leaves the chaser's state and position untouched.
        if (debugDontRunChase || chaser == null)
            yield break;
        foreach (ChasePath path in chasePaths)
        {
            chaser._currentChasePath = path;
            chaser._currentChaseState = EnemyChaser.ChaseState.Running;
            // The param runs from 0 toward 1 over chasePathTime seconds; with 5 s it is 0.5 at 2.5
            // s. It never reaches 1 before the snap to the wait position.
            for (float t = 0f; t < path.chasePathTime; t += Time.deltaTime)
            {
                float param = t / path.chasePathTime;
                chaser.transform.position = path.GetPositionAtParam(param);
                chaser.transform.rotation = Quaternion.LookRotation(path.GetDirectionAtParam(param));
                yield return null;
            }
            chaser._currentChaseState = EnemyChaser.ChaseState.Waiting;
            chaser.transform.position = path.GetWaitPosition();
            // The wait counts down in the chaser's own _waitTimer, so the remaining time is
            // visible on the chaser while the routine waits.
            for (chaser._waitTimer = path.chaseWaitTime; chaser._waitTimer > 0f; chaser._waitTimer -= Time.deltaTime)
                yield return null;
        }
        // With an empty path list, this is reached at once.
        chaser._currentChaseState = EnemyChaser.ChaseState.None;
        _chaseRoutine = null;
    }
}
