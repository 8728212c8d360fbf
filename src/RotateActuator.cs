/*
 * Turns the object to a fixed absolute rotation over a set duration when actuated.
 */
using UnityEngine;

public class RotateActuator : MonoBehaviour 
{
	public Vector3 targetRotation;
	Quaternion qTargetRotation;
	public float duration;
	Quaternion startRotation;
	float startTime;
	bool rotating;
	
	void FixedUpdate () {
	    if (rotating) {
			if (Time.time > startTime + duration) {
				rotating = false;
				gameObject.transform.rotation = qTargetRotation;
			} else {
				// With duration 2, half a second after actuate the fraction is 0.25, a quarter of
				// the way round.
				gameObject.transform.rotation = Quaternion.Slerp (startRotation, qTargetRotation, (Time.time - startTime) / duration);
			}
		}
	}
	
	public void actuate () {
		// Calls during a turn are ignored; since the target is absolute, actuating after arrival
		// turns from the target to itself.
		if (!rotating) {
			qTargetRotation = Quaternion.Euler (targetRotation);
			
			startRotation = gameObject.transform.rotation;
			
			rotating = true;
			startTime = Time.time;
		}
	}
}
