// Stand-in for UnityEngine's physics (Collider, WheelCollider, WheelHit, Rigidbody): not Unity. The
// ground is the plane y = 0; a Rigidbody only sums the force and torque given in a physics step.
namespace UnityEngine
{
    public class Collider : Component { }

    public struct WheelHit
    {
        public Vector3 point;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;

        // Grounded while the ground is within the wheel's radius plus its suspension travel.
        public bool GetGroundHit(out WheelHit hit)
        {
            Vector3 p = transform.position;
            hit = new WheelHit { point = new Vector3(p.x, 0, p.z) };
            return p.y <= radius + suspensionDistance;
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
        // What the current physics step was given, summed; cleared before each FixedUpdate.
        public Vector3 force, torque;

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            this.force = this.force + force;
            torque = torque + Vector3.Cross(position - transform.position, force);
        }
    }
}
