using UnityEngine;

/// <summary>
/// Keeps the camera on the target's position and rotation, such as a mount point on the car.
/// </summary>
public class CamFixTo : MonoBehaviour {

    public Transform target;

    void LateUpdate () {
        transform.position = target.position;
        transform.rotation = target.rotation;
    }
}
