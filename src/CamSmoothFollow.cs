using UnityEngine;

/// <summary>
/// Eases the camera toward a fixed offset from the target, by damping x deltaTime of the way each
/// frame.
/// </summary>
public class CamSmoothFollow : MonoBehaviour {

    public Transform target;
    public Vector3 offset = new Vector3(0, 3, -6);
    public float damping = 5;

    void LateUpdate () {
        transform.position = Vector3.Lerp(transform.position, target.position + offset, damping * Time.deltaTime);
    }
}
