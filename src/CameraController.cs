using UnityEngine;

/// <summary>
/// The gunner's camera: the gun turns with it only within the clamped yaw and pitch, in degrees.
/// </summary>
public class CameraController : MonoInstance<CameraController>
{
    public float minYaw = -90f;
    public float maxYaw = 90f;
    public float minPitch = -30f;
    public float maxPitch = 30f;

    /// <summary>
    /// Whether the gun can aim at pos from the camera's position: yaw from the forward (z) axis,
    /// pitch up from the ground.
    /// </summary>
    public bool isPosCanHitWhenClampAngle(Vector3 pos)
    {
        Vector3 dir = pos - transform.position;
        float yaw = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
        float pitch = Mathf.Atan2(dir.y, Mathf.Sqrt(dir.x * dir.x + dir.z * dir.z)) * Mathf.Rad2Deg;
        return yaw >= minYaw && yaw <= maxYaw && pitch >= minPitch && pitch <= maxPitch;
    }
}
