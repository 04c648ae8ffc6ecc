/*
 * An Enemy carrying a chase state, a wait countdown and its current path, which ChaseController
 * sets while moving it.
 */
using UnityEngine;

public class EnemyChaser : Enemy
{
    /// <summary>
    /// Of these, ChaseController sets only None, Running and Waiting.
    /// </summary>
    public enum ChaseState
    {
        None = 0,
        Waiting = 1,
        Running = 2,
        OutranPlayer = 3,
        ReadyToRun = 4
    }
    public ChaseState _currentChaseState = ChaseState.None;
    public float _waitTimer = 0f;
    public ChasePath _currentChasePath = null;
    public const float FLYING_AVATAR_LOOKAHEAD = 0.1f;
    public const float FLYING_AVATAR_NOISE_AMOUNT = 2.0f;
    public const float FLYING_AVATAR_NOISE_SPEED = 4.0f;
}
