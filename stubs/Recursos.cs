// Stand-ins for two store assets: the first-person controller (FP_Controller, FP_CameraLook,
// FP_Joystick) and the TV screen effect (TV_Effect). Called members only; the host moves the
// player and sets enMovimiento while it walks.
using UnityEngine;

public class FP_Controller : MonoBehaviour
{
    public bool crouch;
    public bool enMovimiento;
    public bool IsCrouching() => crouch;
    /// <summary>Room to stand: no ceiling right above.</summary>
    public bool CanStand() => !Physics.Raycast(transform.position, Vector3.up, 1.5f);
}

public class FP_CameraLook : MonoBehaviour
{
    public float LookSensitivity = 2f;
}

public class FP_Joystick : MonoBehaviour
{
    public bool enMovmiento;
}

public class TV_Effect : MonoBehaviour
{
    public float _resolution;
}
