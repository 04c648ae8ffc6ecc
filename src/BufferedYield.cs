/*
 * A wait of a set time that a routine polls itself: each read of keepWaiting counts one frame.
 */
using UnityEngine;

public class BufferedYield
{
    public float _startTime;
    public float _elapsedTime;

    public BufferedYield(float time)
    {
        _startTime = time;
    }

    public bool keepWaiting
    {
        get
        {
            _elapsedTime += Time.deltaTime;
            return _elapsedTime < _startTime;
        }
    }
}
