/*
 * What an enemy's mind reads of it: the state it is in, when it entered that state, and its armor
 * (how much health it has at most).
 */
using UnityEngine;

public class EnemyBrains
{
    public class Armor
    {
        public Enemy _enemy;

        public int MaxHealth
        {
            get { return _enemy.maxHealth; }
        }
    }

    public Enemy _enemy;
    public Enemy.State _lastState;
    public float _insideTime;
    public Armor armor;

    public EnemyBrains(Enemy enemy)
    {
        _enemy = enemy;
        _lastState = enemy.currentState;
        _insideTime = Time.time;
        armor = new Armor { _enemy = enemy };
    }

    public Enemy.State state
    {
        get
        {
            Refresh();
            return _lastState;
        }
    }

    /// <summary>The time the current state was entered.</summary>
    public float insideTime
    {
        get
        {
            Refresh();
            return _insideTime;
        }
    }

    public void Refresh()
    {
        if (_enemy.currentState != _lastState)
        {
            _lastState = _enemy.currentState;
            _insideTime = Time.time;
        }
    }
}
