using KinematicCharacterController;
using UnityEngine;

public class SwitchDisableRenderersWhenCloseToPlayer : MonoBehaviour {
    [SerializeField]
    public Renderer[] _renderer; //An array that holds all the renderers that we need to disable.
    [SerializeField]
    public float _distance = 50.0f; //Distance at which your renderers will be disabled. Feel free to adjust this.
    public bool rendererEnabled;

    public KinematicCharacterMotor _playerKinematicCharacterMotor;
}
