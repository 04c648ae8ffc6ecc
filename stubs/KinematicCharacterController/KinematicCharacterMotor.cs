// Stand-in for KinematicCharacterController.KinematicCharacterMotor (Kinematic Character Controller library): the game only holds a reference to it.
using UnityEngine;

namespace KinematicCharacterController
{
    public class KinematicCharacterMotor : MonoBehaviour
    {
    }
}
