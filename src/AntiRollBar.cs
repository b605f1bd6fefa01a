/*
 * Reduces body roll on one axle each physics step. It measures how far each wheel's suspension
 * hangs below its collider position, as a fraction of suspensionDistance, then pushes the two
 * sides of the rigidbody in opposite directions in proportion to the difference.
 */
using UnityEngine;

public class AntiRollBar : MonoBehaviour
{
	public WheelCollider WheelL;
	public WheelCollider WheelR;
	public float AntiRoll = 5000.0f;
	
	void FixedUpdate ()
	{
		WheelHit hit;
		float travelL = 1.0f;
		float travelR = 1.0f;
		
		bool groundedL = WheelL.GetGroundHit(out hit);
		if (groundedL)
			travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y - WheelL.radius) / WheelL.suspensionDistance;
		
		bool groundedR = WheelR.GetGroundHit(out hit);
		if (groundedR)
			travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y - WheelR.radius) / WheelR.suspensionDistance;
		
		// An airborne wheel keeps travel 1, which is full extension. Example: 0.3 and 0.7 with
		// AntiRoll 5000 give -2000, so the left side is pushed up by 2000 and the right side
		// pushed down.
		float antiRollForce = (travelL - travelR) * AntiRoll;
		
		if (groundedL)
			rigidbody.AddForceAtPosition(WheelL.transform.up * -antiRollForce,	WheelL.transform.position);
		
		if (groundedR)
			rigidbody.AddForceAtPosition(WheelR.transform.up * antiRollForce,	WheelR.transform.position);
	}
}
