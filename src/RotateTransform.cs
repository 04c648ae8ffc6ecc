/*
 * Spins the object each frame about _axis at _speed degrees per second, in local or world space,
 * using scaled or unscaled frame time so it can keep turning while the game is paused.
 */
using UnityEngine;

public class RotateTransform : MonoBehaviour {

    public Vector3 _axis = Vector3.forward;

    public Space _space = Space.Self;
    public Timescale _timeScale = Timescale.Scaled;
    public float _speed = 5;

    public void Update()
    {
        switch(_timeScale)
        {
            case Timescale.Scaled:
                transform.Rotate(_axis * _speed * Time.deltaTime, _space);
                break;
            case Timescale.Unscaled:
                transform.Rotate(_axis * _speed * Time.unscaledDeltaTime, _space);
                break;
        }

    }


    public enum Timescale
    {
        Scaled,
        Unscaled
    }

}
